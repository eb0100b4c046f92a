/*
 * Configures the MvvmCross Android layer for the app. It adds custom binding targets and a value
 * converter, registers the platform services in the IoC container, and turns logging off. It also
 * installs a presenter that reacts to the core's presentation hints and keys. The setup base calls
 * the Fill, Create and Initialize overrides, and the presenter it creates is also registered as
 * the app-wide view presenter. Navigation through the presenter clears the task back stack and
 * reads flags sent with each view model request.
 */
using Android.App;
using Android.Content;
using FFImageLoading.Cross;
using Google.Android.Material.FloatingActionButton;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Reflection;
using MelvaDex.Core;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.ScaleImage;
using MelvaDex.Core.Services.System;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Bindings;
using MelvaDex.Droid.Services.Dialog;
using MelvaDex.Droid.Services.ScaleImage;
using MelvaDex.Droid.Services.System;
using MelvaDex.Droid.Views.Main;
using MelvaDex.Droid.Views.Scan;

namespace MelvaDex.Droid {
    public class Setup : MvxAndroidSetup<App> {
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) {
            base.FillTargetFactories(registry);
            // Each registration ties a binding property name used in layouts to a binding class
            // for that exact view type; the same name on another view type gets no custom binding.
            registry.RegisterCustomBindingFactory<FloatingActionButton>("BackgroundTint", (FloatingActionButton fab) => new FABBackgroundTintBinding(fab));
            registry.RegisterCustomBindingFactory<FloatingActionButton>("IconTint", (FloatingActionButton fab) => new FABIconTintBinding(fab));
            registry.RegisterCustomBindingFactory<DorrerioViewPager>("AllowSwipe", (DorrerioViewPager vvp) => new DorrerioViewPagerAllowSwipeBinding(vvp));
            registry.RegisterCustomBindingFactory<MvxCachedImageView>("TintColor", (MvxCachedImageView civ) => new CachedImageViewImageColorBinding(civ));
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry) {
            base.FillValueConverters(registry);
            // AddOrOverwrite replaces any converter the base already registered under the
            // "Language" name.
            registry.AddOrOverwrite("Language", new MvxLanguageConverter());
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter() {
            var presenter = new MelvaDexPresenter(AndroidViewAssemblies);
            // The same instance is registered so code resolving IMvxViewPresenter gets the
            // presenter that handles the hints below.
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);

            return presenter;
        }

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider) {
            base.InitializeFirstChance(iocProvider);
            // These register factories, so each service is built on first resolve and then reused.
            Mvx.IoCProvider.RegisterSingleton<IDialogService>(() => new DialogService());
            Mvx.IoCProvider.RegisterSingleton<ISystemService>(() => new SystemService());
            Mvx.IoCProvider.RegisterSingleton<IScaleImageService>(() => new ScaleImageService());
        }

        /// <summary>
        /// With no provider and a factory whose loggers are disabled, log calls are dropped.
        /// </summary>
        protected override Microsoft.Extensions.Logging.ILoggerProvider CreateLogProvider() => null;

        protected override Microsoft.Extensions.Logging.ILoggerFactory CreateLogFactory() => new LoggerFactore();
    }

    public class Logger : ILogger {
        public IDisposable BeginScope<TState>(TState state) => null;

        /// <summary>
        /// Returning false tells callers that no level is enabled, so they can skip formatting
        /// messages.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => false;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) {

        }
    }

    public class LoggerFactore : ILoggerFactory {
        public void AddProvider(ILoggerProvider provider) {
        }

        /// <summary>
        /// Each call returns a new Logger whatever the category, and AddProvider ignores providers,
        /// so nothing is ever written.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => new Logger();

        public void Dispose() {
        }
    }

    public class MelvaDexPresenter : MvxAndroidViewPresenter {
        public MelvaDexPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies) {
        }

        /// <summary>
        /// The hints handled here start Android navigation first, and every hint, known or not, is
        /// still passed to the base presenter afterwards.
        /// </summary>
        public override System.Threading.Tasks.Task<bool> ChangePresentation(MvxPresentationHint hint) {
            switch (hint) {
                case Core.PresentationHint.IntroFinishedHint _:
                    // FinishAffinity closes the current activity and those below it in the same
                    // task.
                    CurrentActivity.FinishAffinity();
                    break;
                case Core.PresentationHint.NavigateToHomeHint _:
                    NavigateAndClearTo(typeof(MainActivity));
                    break;
                case Core.PresentationHint.NavigateToScanHint _:
                    NavigateAndClearTo(typeof(ScanActivity));
                    break;
                case Core.PresentationHint.ToggleScanHint _:
                    // The exact type must match, so from ScanActivity this goes to QRScanActivity,
                    // and from any other activity, QRScanActivity included, it goes to
                    // ScanActivity.
                    if (CurrentActivity.GetType().Equals(typeof(ScanActivity))) {
                        NavigateAndClearTo(typeof(QRScanActivity));
                    } else {
                        NavigateAndClearTo(typeof(ScanActivity));
                    }
                    break;
            }

            return base.ChangePresentation(hint);
        }

        /// <summary>
        /// Reads the presentation keys the view models send: a scan navigation is already shown by
        /// NavigateToScanHint, and a replacement closes the screen that asked for it.
        /// </summary>
        public override async System.Threading.Tasks.Task<bool> Show(MvxViewModelRequest request) {
            var values = request.PresentationValues;
            // Comparing with true treats a null dictionary as having no key. A scan navigation
            // request returns true without showing anything.
            if (values?.ContainsKey(Configuration.PresentationKeyScanNavigation) == true) {
                return true;
            }
            // The requesting activity is captured before base.Show, so the screen finished later
            // is the one that asked, not the newly shown one.
            var replaced = CurrentActivity;
            var shown = await base.Show(request);
            if (values?.ContainsKey(Configuration.PresentationKeyReplace) == true) {
                replaced.Finish();
            }
            return shown;
        }

        private void NavigateAndClearTo(Type type) {
            Intent i = new Intent(CurrentActivity, type);
            // ClearTask with NewTask makes the target the root of a new task, dropping every
            // earlier activity in it.
            i.SetFlags(ActivityFlags.ClearTop | ActivityFlags.ClearTask | ActivityFlags.NewTask);
            CurrentActivity.StartActivity(i);
            CurrentActivity.Finish();
        }
    }
}
