/*
 * Legend lookups over LegendModel records: the media id and color for a legend id, plus a bindable
 * list of LegendViewItem.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Legend
{
    public interface ILegendService : IDatabaseService<LegendModel>
    {
        string GetMediaIdById(string id);

        string GetColorById(string id);

        MvxObservableCollection<LegendViewItem> ReadAll();
    }
}
