/*
 * Lists the categories and the units within a category given by resource id, and reads a unit's
 * double value from its category and unit resource ids.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Services.UnitConverter
{
    public interface IUnitConverterService
    {
        MvxObservableCollection<UnitConverterViewItem> ReadCategories();

        MvxObservableCollection<UnitConverterViewItem> ReadCategoryUnits(string categoryResourceId);

        double ReadUnitValue(string categoryResourceId, string unitResourceId);
    }
}
