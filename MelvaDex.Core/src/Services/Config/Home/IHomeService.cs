/*
 * Extends the HomeModel database service with a bindable HomeViewItem list whose entries carry an
 * icon, a badge and a navigation action.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Home
{
    public interface IHomeService : IDatabaseService<HomeModel>
    {
        MvxObservableCollection<HomeViewItem> ReadAll();

        void ClearNavigation();
    }
}
