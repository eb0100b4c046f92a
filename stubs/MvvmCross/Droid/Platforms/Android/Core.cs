// Stand-in for MvvmCross 8 Android (not served here): the Android setup, run once per application, and the application class that names it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Runtime;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Plugin.Color;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// Initialize: IoC and the core services, logging, InitializeFirstChance, the app's Initialize, the value converters
    /// (FillValueConverters), InitializeLastChance (all through MvxSetup.InitializeCore); then the presenter
    /// (CreateViewPresenter, registered as IMvxViewPresenter and IMvxAndroidViewPresenter) and the target bindings
    /// (FillTargetFactories). The app start is run by MvxSplashScreenActivity.
    /// </summary>
    public abstract class MvxAndroidSetup : MvxSetup
    {
        /// <summary>Where the views (activities, fragments) and the app's own converters are looked for.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        protected abstract MvxApplication CreateApp();

        public virtual void Initialize()
        {
            InitializeCore(CreateApp());
            var presenter = CreateViewPresenter();
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
            Mvx.IoCProvider.RegisterSingleton(presenter);
            var registry = new MvxTargetBindingFactoryRegistry();
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
            FillTargetFactories(registry);
        }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) => MvxAndroidBindingBuilder.FillTargetFactories(registry);

        /// <summary>
        /// "RGBA", and every value converter class of the app's assemblies (core and views) under its name without the
        /// "ValueConverter" or "Converter" ending, e.g. NegateBooleanValueConverter as "NegateBoolean".
        /// </summary>
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            registry.AddOrOverwrite("RGBA", new MvxRGBAValueConverter());
            foreach (var assembly in AndroidViewAssemblies.Prepend(App.GetType().Assembly).Distinct())
                foreach (var type in assembly.GetTypes())
                {
                    if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters || !typeof(IMvxValueConverter).IsAssignableFrom(type)
                        || type.GetConstructor(Type.EmptyTypes) == null)
                        continue;
                    var name = type.Name.EndsWith("ValueConverter") ? type.Name.Substring(0, type.Name.Length - "ValueConverter".Length)
                        : type.Name.EndsWith("Converter") ? type.Name.Substring(0, type.Name.Length - "Converter".Length) : type.Name;
                    registry.AddOrOverwrite(name, (IMvxValueConverter)Activator.CreateInstance(type));
                }
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : MvxApplication, new()
    {
        protected override MvxApplication CreateApp() => new TApplication();
    }

    /// <summary>Runs the setup once per application: a new application (the host started the app anew) runs it again.</summary>
    public static class MvxAndroidSetupSingleton
    {
        private static Type setupType;
        private static Application initializedFor;
        private static bool initialized;

        public static void RegisterSetupType<TSetup>() where TSetup : MvxAndroidSetup, new() => setupType = typeof(TSetup);

        /// <summary>The registered setup, else the one concrete MvxAndroidSetup in the assembly of the calling view.</summary>
        public static void EnsureInitialized(Context context)
        {
            if (initialized && ReferenceEquals(initializedFor, AndroidHost.Application))
                return;
            var type = setupType ?? context.GetType().Assembly.GetTypes().FirstOrDefault(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract)
                ?? throw new MvxException("No MvxAndroidSetup: register one through MvxAndroidApplication<TSetup, TApplication>.");
            ((MvxAndroidSetup)Activator.CreateInstance(type)).Initialize();
            initialized = true;
            initializedFor = AndroidHost.Application;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication : Application
    {
        protected MvxAndroidApplication()
        {
        }

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>Names the setup that MvxSplashScreenActivity (or the first MvvmCross view) runs.</summary>
    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : MvxApplication, new()
    {
        protected MvxAndroidApplication() => MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();

        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            => MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
    }
}
