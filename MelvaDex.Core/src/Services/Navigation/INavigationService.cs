/*
 * Navigation wrapper over MvvmCross: it opens a view model, optionally with a typed parameter and
 * a bundle, and returns Task<bool>; Clear is also declared.
 */
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.Services.Navigation
{
    public interface INavigationService
    {
        Task<bool> SingleNavigation<VM>() where VM : BaseViewModel;

        Task<bool> SingleNavigation<VM, P>(P parameters, MvxBundle bundle = null) where VM : IMvxViewModel<P>;

        void Clear();
    }
}
