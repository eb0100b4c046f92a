/*
 * Moves an observable's notifications onto the main thread. It first awaits the main thread's
 * SynchronizationContext, then subscribes to the source through ObserveOn that context.
 */
using System;
using System.Reactive.Linq;
using Xamarin.Essentials;

namespace MelvaDex.Core.Extensions
{
    public static class ReactiveExtensions
    {
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> observable) =>
        Observable.FromAsync(() => MainThread.GetMainThreadSynchronizationContextAsync())
            .SelectMany(context => observable.ObserveOn(context));
    }
}
