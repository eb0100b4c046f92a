using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Core.ViewModels.Menu;

namespace MelvaDex.Core.ViewModels
{
    /// <summary>
    /// The shell: hosts the drawer menu and the pages shown beside it.
    /// </summary>
    public class MainViewModel : DorrerioBaseViewModel
    {
        private bool isShown;

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Only the first appearance fills the shell; later ones (back from another screen)
            // keep what is shown.
            if (!isShown)
            {
                isShown = true;
                NavigationService.Navigate<MenuViewModel>();
                NavigationService.Navigate<HomeViewModel>();
            }
        }

        public override void LoadUI()
        {
        }
    }
}
