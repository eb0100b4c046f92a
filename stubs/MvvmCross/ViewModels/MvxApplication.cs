// Stand-in for MvvmCross 8 (not served here): the core application class and the app start.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public class MvxApplication
    {
        /// <summary>Registers the app's services and its app start; called once by the setup.</summary>
        public virtual void Initialize() { }

        /// <summary>Creatable classes of the app's own assembly.</summary>
        protected IEnumerable<Type> CreatableTypes() => CreatableTypes(GetType().Assembly);

        protected IEnumerable<Type> CreatableTypes(Assembly assembly) => assembly.CreatableTypes();

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(() => new MvxAppStart<TViewModel>(Mvx.IoCProvider.Resolve<IMvxNavigationService>()));

        protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.IoCProvider.RegisterSingleton(appStart);
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
    }

    /// <summary>Navigates to TViewModel on the first start; later starts do nothing.</summary>
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        private readonly IMvxNavigationService navigationService;
        private int started;

        public MvxAppStart(IMvxNavigationService navigationService) => this.navigationService = navigationService;

        public bool IsStarted => started != 0;

        public void Start(object hint = null) => MvxViewModelLoader.RunSynchronouslyIfDone(StartAsync(hint));

        public Task StartAsync(object hint = null)
        {
            if (Interlocked.Exchange(ref started, 1) != 0)
                return Task.CompletedTask;
            return navigationService.Navigate<TViewModel>();
        }
    }
}
