// Stand-in for MvvmCross 8 (not served here): MvxCoreSetup is this stand-in's own helper (not an MvvmCross type) that brings the
// platform-neutral core up without Android; MvxSetup is the platform-neutral base of a platform setup (MvxAndroidSetup).
using System;
using Microsoft.Extensions.Logging;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public static class MvxCoreSetup
    {
        /// <summary>
        /// Fresh Mvx.IoCProvider; registers IMvxMessenger, IMvxNavigationService, IMvxViewModelLoader and
        /// IMvxValueConverterRegistry (singletons); runs firstChance (platform registrations), then app.Initialize().
        /// Starting IMvxAppStart is left to the caller, after an IMvxViewPresenter is registered.
        /// </summary>
        public static IMvxIoCProvider InitializeCore(MvxApplication app, Action<IMvxIoCProvider> firstChance = null)
        {
            var ioc = MvxIoCProvider.Initialize();
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            ioc.RegisterSingleton<IMvxValueConverterRegistry>(new MvxValueConverterRegistry());
            firstChance?.Invoke(ioc);
            app.Initialize();
            return ioc;
        }
    }

    public abstract class MvxSetup
    {
        protected abstract ILoggerProvider CreateLogProvider();

        protected abstract ILoggerFactory CreateLogFactory();

        /// <summary>Platform registrations made before the app's Initialize.</summary>
        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider) { }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry) { }

        /// <summary>Runs after the app's Initialize and the value converters.</summary>
        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider) { }

        public MvxApplication App { get; private set; }

        /// <summary>Core up via MvxCoreSetup (logging registered first), then the value converters and the last chance.</summary>
        protected void InitializeCore(MvxApplication app)
        {
            App = app;
            var ioc = MvxCoreSetup.InitializeCore(app, iocProvider =>
            {
                var logFactory = CreateLogFactory();
                if (logFactory != null)
                {
                    var logProvider = CreateLogProvider();
                    if (logProvider != null)
                        logFactory.AddProvider(logProvider);
                    iocProvider.RegisterSingleton(logFactory);
                }
                InitializeFirstChance(iocProvider);
            });
            FillValueConverters(ioc.Resolve<IMvxValueConverterRegistry>());
            InitializeLastChance(ioc);
        }
    }
}
