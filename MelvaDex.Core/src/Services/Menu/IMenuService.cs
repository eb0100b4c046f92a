/*
 * Provides the menu as a bindable list of MenuViewItem entries that carry actions.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Menu
{
    public interface IMenuService
    {
        MvxObservableCollection<MenuViewItem> ReadAll();

        void ClearNavigation();
    }
}
