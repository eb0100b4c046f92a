/*
 * Extends the ConfiguratorModel database service with a bindable list of ConfiguratorViewItem
 * entries, each carrying its own navigation action.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Configurator
{
    public interface IConfiguratorService : IDatabaseService<ConfiguratorModel>
    {
        MvxObservableCollection<ConfiguratorViewItem> ReadAll();

        void ClearNavigation();
    }
}
