/*
 * Builds temperature view items: ReadAll maps every model that the inherited Read yields through
 * TemperatureViewItemFactory.Create, returning a fresh observable collection on each call.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.UnitConverter.Unit.TemperatureService
{
    internal class TemperatureService : DatabaseService<TemperatureModel>, ITemperatureService
    {
        public MvxObservableCollection<ViewItems.UnitConverter.UnitViewItem> ReadAll()
        {
            return new MvxObservableCollection<ViewItems.UnitConverter.UnitViewItem>
                (Read().Select(TemperatureViewItemFactory.Create));
        }
    }
}
