/*
 * Supplies volume view items: ReadAll passes each model from the inherited Read through
 * VolumeViewItemFactory.Create and collects the results into a new observable collection.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.UnitConverter.Unit.VolumeService
{
    internal class VolumeService : DatabaseService<VolumeModel>, IVolumeService
    {
        public MvxObservableCollection<ViewItems.UnitConverter.UnitViewItem> ReadAll()
        {
            return new MvxObservableCollection<ViewItems.UnitConverter.UnitViewItem>
                (Read().Select(VolumeViewItemFactory.Create));
        }
    }
}
