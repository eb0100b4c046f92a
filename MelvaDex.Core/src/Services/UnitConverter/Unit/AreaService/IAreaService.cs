/*
 * Database service for AreaModel rows that also returns all area units as a bindable UnitViewItem
 * collection.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Services.UnitConverter.Unit.AreaService
{
    public interface IAreaService : IDatabaseService<AreaModel>
    {
        MvxObservableCollection<UnitViewItem> ReadAll();
    }
}
