/*
 * Turns each pressure model returned by the inherited Read into a unit view item and gathers them
 * in an observable collection.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Services.UnitConverter.Unit.PressureService
{
    internal class PressureService : DatabaseService<PressureModel>, IPressureService
    {
        public MvxObservableCollection<UnitViewItem> ReadAll()
        {
            // Every call builds a fresh collection, keeping the order in which Read yields the
            // models.
            return new MvxObservableCollection<UnitViewItem>(Read().Select(PressureViewItemFactory.Create));
        }
    }
}
