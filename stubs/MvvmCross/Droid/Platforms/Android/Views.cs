// Stand-in for MvvmCross 8 Android (not served here): MvvmCross activities, the splash screen, fragments, dialog fragments and the fragment pager adapter; each view drives its view model's lifecycle.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>An activity or fragment with a view model, which is its bindings' data context.</summary>
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    /// <summary>How a view gets its view model.</summary>
    internal static class MvxAndroidViewModels
    {
        private const string ExtraKey = "MvxViewModelKey";
        private static readonly Dictionary<string, IMvxViewModel> pending = new Dictionary<string, IMvxViewModel>();
        private static int lastKey;

        /// <summary>The type of the view's most derived ViewModel property (e.g. LoadingViewModel for BaseActivity&lt;LoadingViewModel&gt;); null if only IMvxViewModel.</summary>
        public static Type ViewModelTypeOf(Type viewType)
        {
            for (var t = viewType; t != null; t = t.BaseType)
            {
                var property = t.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                    return property.PropertyType == typeof(IMvxViewModel) ? null : property.PropertyType;
            }
            return null;
        }

        /// <summary>Keeps the view model for the activity the intent starts.</summary>
        public static void HandOver(Intent intent, IMvxViewModel viewModel)
        {
            lock (pending)
            {
                var key = (++lastKey).ToString();
                pending[key] = viewModel;
                intent.PutExtra(ExtraKey, key);
            }
        }

        /// <summary>The view model handed over with the activity's intent, else (a direct load, e.g. a raw Intent) one built by the loader.</summary>
        public static IMvxViewModel For(Activity activity)
        {
            var key = activity.Intent?.GetStringExtra(ExtraKey);
            if (key != null)
                lock (pending)
                    if (pending.Remove(key, out var viewModel))
                        return viewModel;
            return Load(activity.GetType());
        }

        public static IMvxViewModel Load(Type viewType)
        {
            var viewModelType = ViewModelTypeOf(viewType);
            if (viewModelType == null || viewModelType.IsAbstract || viewModelType.IsInterface)
                return null;
            // The saved state is always passed as null, so a view model is never rebuilt from a
            // saved bundle in this stub, unlike MvvmCross, which hands the saved state to the
            // loader.
            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(viewModelType), null);
        }

        public static MvxAndroidViewPresenter Presenter =>
            Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<IMvxAndroidViewPresenter>(out var presenter) ? presenter as MvxAndroidViewPresenter : null;
    }

    /// <summary>
    /// OnCreate: setup (once), the view model (handed over or loaded), then ViewCreated; OnStart: ViewAppearing (and
    /// the fragments waiting for this host are shown); OnResume: ViewAppeared; OnPause: ViewDisappearing; OnStop:
    /// ViewDisappeared; OnDestroy: ViewDestroy(IsFinishing) and the bindings are cleared. SetContentView(layout)
    /// inflates through the binding context.
    /// </summary>
    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView, IMvxLayoutInflaterHolder
    {
        private IMvxViewModel viewModel;

        protected MvxActivity() => BindingContext = new MvxAndroidBindingContext(this);

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureInitialized(this);
            if (ViewModel == null)
                ViewModel = MvxAndroidViewModels.For(this);
            base.OnCreate(bundle);
            ViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
            MvxAndroidViewModels.Presenter?.OnHostStarted(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
        }
    }

    /// <summary>The launcher: shows its layout, runs the setup once, starts the app start (IMvxAppStart) when resumed, and finishes once covered by the first view.</summary>
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        private readonly int resourceId;
        private bool appStarted;

        protected MvxSplashScreenActivity(int resourceId) => this.resourceId = resourceId;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(resourceId);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (appStarted)
                return;
            appStarted = true;
            if (Mvx.IoCProvider.TryResolve<IMvxAppStart>(out var appStart) && !appStart.IsStarted)
                appStart.Start();
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (appStarted)
                Finish();
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>OnCreate: the view model (set by the presenter or pager, else loaded) then ViewCreated; OnStart/OnResume/OnPause/OnStop as the activity; OnDestroyView clears the bindings; OnDestroy: ViewDestroy.</summary>
    public class MvxFragment : Fragment, IMvxAndroidView, IMvxLayoutInflaterHolder
    {
        private IMvxViewModel viewModel;

        public MvxFragment() => BindingContext = new MvxAndroidBindingContext(this);

        public IMvxBindingContext BindingContext { get; set; }

        public virtual IMvxViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (ViewModel == null)
                ViewModel = MvxAndroidViewModels.Load(GetType());
            ViewModel?.ViewCreated();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // This stub always reports the view as finishing, whereas MvvmCross passes whether the
            // fragment is being removed or its activity is finishing.
            ViewModel?.ViewDestroy(true);
        }
    }

    /// <summary>As MvxFragment, shown in a dialog.</summary>
    public class MvxDialogFragment : DialogFragment, IMvxAndroidView, IMvxLayoutInflaterHolder
    {
        private IMvxViewModel viewModel;

        public MvxDialogFragment() => BindingContext = new MvxAndroidBindingContext(this);

        public IMvxBindingContext BindingContext { get; set; }

        public virtual IMvxViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (ViewModel == null)
                ViewModel = MvxAndroidViewModels.Load(GetType());
            ViewModel?.ViewCreated();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappearing();
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // As in MvxFragment, this stub always reports finishing, whereas MvvmCross passes
            // whether the dialog fragment is being removed or its activity is finishing.
            ViewModel?.ViewDestroy(true);
        }
    }

    public abstract class MvxDialogFragment<TViewModel> : MvxDialogFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.ViewPager
{
    public class MvxViewPagerFragmentInfo
    {
        public MvxViewPagerFragmentInfo(string title, string tag, Type fragmentType, MvxViewModelRequest request)
        {
            Title = title;
            Tag = tag;
            FragmentType = fragmentType;
            Request = request;
        }

        public string Title { get; }
        public string Tag { get; }
        public Type FragmentType { get; }
        public MvxViewModelRequest Request { get; }
    }

    /// <summary>One page per fragment info: the fragment is created with the view model its request loads (IMvxViewModelLoader).</summary>
    public class MvxCachingFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        private readonly List<MvxViewPagerFragmentInfo> fragments;

        public MvxCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, List<MvxViewPagerFragmentInfo> fragments)
            : base(fragmentManager)
            => this.fragments = fragments;

        public override int Count => fragments.Count;

        public override Fragment GetItem(int position)
        {
            var info = fragments[position];
            // This stub builds a new fragment on every call and never reuses one by its Tag, and
            // it does not return Title as the page title, unlike the MvvmCross adapter, which
            // caches its fragments and gives each page its title.
            var fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
            if (fragment is IMvxAndroidView view && info.Request != null)
                view.ViewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(info.Request, null);
            return fragment;
        }
    }
}
