// Stand-in for MvvmCross 8 Android (not served here): the view presenter (view model → activity, fragment or dialog fragment) and the fragment presentation attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    /// <summary>The fragment is shown in the container of the activity whose view model is ActivityHostViewModelType.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : Attribute
    {
        /// <summary>android.R.id.content.</summary>
        public const int DefaultFragmentContentId = 16908290;

        public MvxFragmentPresentationAttribute(Type activityHostViewModelType = null, int fragmentContentId = DefaultFragmentContentId, bool addToBackStack = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ActivityHostViewModelType { get; set; }
        public int FragmentContentId { get; set; }
        public bool AddToBackStack { get; set; }
        public string Tag { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>
    /// Shows a view model in the view (of the view assemblies) whose ViewModel property has its type: an activity is
    /// started by an Intent that hands the view model over; a fragment replaces the content of its host activity's
    /// container (starting the host first when it is not the current activity); a dialog fragment is shown over the
    /// current activity. Close finishes the activity, removes the fragment or dismisses the dialog. Work is done on the
    /// UI thread (posted there when asked from another thread).
    /// </summary>
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private readonly Dictionary<Type, Type> viewTypes = new Dictionary<Type, Type>();
        private readonly List<(Type hostViewModelType, Action<FragmentActivity> show)> waitingFragments = new List<(Type, Action<FragmentActivity>)>();
        private readonly HashSet<Type> startingHosts = new HashSet<Type>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            foreach (var type in androidViewAssemblies.SelectMany(a => a.GetTypes()))
                if (!type.IsAbstract && !type.ContainsGenericParameters && typeof(IMvxAndroidView).IsAssignableFrom(type)
                    && MvxAndroidViewModels.ViewModelTypeOf(type) is Type viewModelType && !viewTypes.ContainsKey(viewModelType))
                    viewTypes[viewModelType] = type;
        }

        /// <summary>The top activity of the app.</summary>
        protected virtual Activity CurrentActivity => AndroidHost.Current;

        public virtual Task<bool> Show(MvxViewModelRequest request) => MvxAndroidMainThreadDispatcher.RunAsync(() => ShowNow(request));

        /// <summary>No hint is handled here; subclasses handle theirs.</summary>
        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint) => Task.FromResult(true);

        public virtual Task<bool> Close(IMvxViewModel toClose) => MvxAndroidMainThreadDispatcher.RunAsync(() => CloseNow(toClose));

        private Type ViewTypeFor(Type viewModelType)
        {
            for (var t = viewModelType; t != null; t = t.BaseType)
                if (viewTypes.TryGetValue(t, out var viewType))
                    return viewType;
            return null;
        }

        private bool ShowNow(MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance
                ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            var viewType = ViewTypeFor(viewModel.GetType())
                ?? throw new MvxException($"No view for {viewModel.GetType().Name} in the Android view assemblies.");
            if (typeof(DialogFragment).IsAssignableFrom(viewType))
                ShowDialogFragment(viewType, viewModel);
            else if (typeof(Fragment).IsAssignableFrom(viewType))
                ShowFragment(viewType, viewModel);
            else
                ShowActivity(viewType, viewModel);
            return true;
        }

        private void ShowActivity(Type viewType, IMvxViewModel viewModel)
        {
            var context = (Context)CurrentActivity ?? Application.Context;
            var intent = new Intent(context, viewType);
            if (viewModel != null)
                MvxAndroidViewModels.HandOver(intent, viewModel);
            context.StartActivity(intent);
        }

        private void ShowDialogFragment(Type viewType, IMvxViewModel viewModel)
        {
            var host = CurrentActivity as FragmentActivity ?? throw new MvxException($"{viewType.Name} needs a current FragmentActivity.");
            var fragment = (DialogFragment)Activator.CreateInstance(viewType);
            ((IMvxAndroidView)fragment).ViewModel = viewModel;
            fragment.Show(host.SupportFragmentManager, viewType.FullName);
        }

        private void ShowFragment(Type viewType, IMvxViewModel viewModel)
        {
            var attribute = viewType.GetCustomAttribute<MvxFragmentPresentationAttribute>();
            var hostType = attribute?.ActivityHostViewModelType
                ?? throw new MvxException($"{viewType.Name} has no [MvxFragmentPresentation] with a host view model.");

            void ShowIn(FragmentActivity host)
            {
                var fragment = (Fragment)Activator.CreateInstance(viewType);
                ((IMvxAndroidView)fragment).ViewModel = viewModel;
                var tag = attribute.Tag ?? viewType.FullName;
                var transaction = host.SupportFragmentManager.BeginTransaction().Replace(attribute.FragmentContentId, fragment, tag);
                if (attribute.AddToBackStack)
                    transaction.AddToBackStack(tag);
                transaction.Commit();
            }

            if (CurrentActivity is FragmentActivity current && !current.IsFinishing && IsHost(current, hostType))
            {
                ShowIn(current);
                return;
            }
            waitingFragments.Add((hostType, ShowIn));
            // The host may be on its way already (e.g. started by a raw Intent just before): only if it has not started
            // by the time the UI queue gets here is it started, with a view model of its own (direct load).
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (!waitingFragments.Any(w => w.hostViewModelType == hostType) || !startingHosts.Add(hostType))
                    return;
                var hostView = ViewTypeFor(hostType) ?? throw new MvxException($"No view for the host {hostType.Name} of {viewType.Name}.");
                ShowActivity(hostView, null);
            });
        }

        /// <summary>An activity started: the fragments waiting for it as their host are shown in it.</summary>
        internal void OnHostStarted(FragmentActivity activity)
        {
            foreach (var waiting in waitingFragments.Where(w => IsHost(activity, w.hostViewModelType)).ToList())
            {
                waitingFragments.Remove(waiting);
                startingHosts.Remove(waiting.hostViewModelType);
                waiting.show(activity);
            }
        }

        private static bool IsHost(Activity activity, Type hostViewModelType) =>
            MvxAndroidViewModels.ViewModelTypeOf(activity.GetType()) is Type type && hostViewModelType.IsAssignableFrom(type);

        private bool CloseNow(IMvxViewModel viewModel)
        {
            foreach (var activity in AndroidHost.Activities.Reverse())
            {
                if (activity is IMvxAndroidView view && view.ViewModel == viewModel)
                {
                    activity.Finish();
                    return true;
                }
                if (activity is FragmentActivity fragmentActivity)
                    foreach (var fragment in fragmentActivity.SupportFragmentManager.Fragments)
                        if (fragment is IMvxAndroidView fragmentView && fragmentView.ViewModel == viewModel)
                        {
                            if (fragment is DialogFragment dialog)
                                dialog.Dismiss();
                            else
                                fragmentActivity.SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
                            return true;
                        }
            }
            return false;
        }
    }
}
