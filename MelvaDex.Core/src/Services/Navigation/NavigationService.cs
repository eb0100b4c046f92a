/*
 * Wraps the MvvmCross navigation service so that a request for the view model type most recently
 * navigated to is answered with false instead of opening it again. Either overload records the
 * target type before the navigation starts. Clear forgets that type, so the same view model can be
 * opened once more. The constructor calls Clear, so the first request always goes through.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.Services.Navigation
{
    public class NavigationService : INavigationService
    {
        private readonly IMvxNavigationService navigationService;

        public NavigationService(IMvxNavigationService navigationService)
        {
            this.navigationService = navigationService;
            Clear();
        }

        /// <summary>
        /// Type of the last view model requested through either overload, or null after
        /// construction or Clear; null lets any type through.
        /// </summary>
        private Type currentNavigation;

        public Task<bool> SingleNavigation<VM>() where VM : BaseViewModel
        {
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);
               return navigationService.Navigate<VM>();
            }

            return Task.FromResult(false);
        }


        public Task<bool> SingleNavigation<VM,P>(P parameters, MvxBundle bundle = null) where VM : IMvxViewModel<P>
        {
            if (currentNavigation != typeof(VM))
            {
                currentNavigation = typeof(VM);
                return navigationService.Navigate<VM, P>(parameters, bundle);
            }
            return Task.FromResult(false);
        }

        public void Clear()
        {
            currentNavigation = null;
        }
    }
}
