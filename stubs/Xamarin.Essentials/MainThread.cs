// Device stand-in for Xamarin.Essentials (the served package throws off a device): the UI thread is a context the host sets.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        /// <summary>The host's UI-thread context; by default a plain one that runs posts on the thread pool.</summary>
        public static SynchronizationContext Context { get; set; } = new SynchronizationContext();

        public static bool IsMainThread => SynchronizationContext.Current == Context;

        public static Task<SynchronizationContext> GetMainThreadSynchronizationContextAsync() => Task.FromResult(Context);

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Context.Post(_ => action(), null);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            var done = new TaskCompletionSource<object>();
            BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                    done.SetResult(null);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}
