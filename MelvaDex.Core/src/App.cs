using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.ViewModels;
using MelvaDex.Core.Localization;
using MelvaDex.Core.ViewModels.Start;

namespace MelvaDex.Core
{
    public class App : MvxApplication
    {
        /// <summary>
        /// The platform services (dialogs, system settings, image scaling) are registered by the
        /// platform setup before this runs; Core has no class for them, so they are not replaced.
        /// </summary>
        public override void Initialize()
        {
            // Lazy singletons: navigation guard, flashlight state and spirit-level samples are
            // shared state.
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            Mvx.IoCProvider.RegisterSingleton<IMvxTextProvider>(new ResourceTextProvider());

            RegisterAppStart<LoadingViewModel>();
        }
    }
}
