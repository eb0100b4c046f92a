/*
 * Supplies water hardness view items: ReadAll converts each model from the inherited Read with
 * WaterHardnessViewItemFactory.Create, keeping Read's order, into a newly built observable
 * collection.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.UnitConverter.Unit.WaterHardnessService
{
    internal class WaterHardnessService : DatabaseService<WaterHardnessModel>, IWaterHardnessService
    {
        public MvxObservableCollection<ViewItems.UnitConverter.UnitViewItem> ReadAll()
        {
            return new MvxObservableCollection<ViewItems.UnitConverter.UnitViewItem>
                (Read().Select(WaterHardnessViewItemFactory.Create));
        }
    }
}
