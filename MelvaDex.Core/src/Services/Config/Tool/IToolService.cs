/*
 * ToolModel database service offering a bindable ToolViewItem list, a flashlight off call and
 * navigation clearing.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Tool
{
    public interface IToolService : IDatabaseService<ToolModel>
    {
        MvxObservableCollection<ToolViewItem> ReadAll();

        void SetFlashLightOff();

        void ClearNavigation();
    }
}
