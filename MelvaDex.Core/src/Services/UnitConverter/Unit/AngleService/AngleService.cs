/*
 * Turns every angle model returned by the inherited Read into a unit view item and gathers them in
 * an observable collection.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Services.UnitConverter.Unit.AngleService
{
    internal class AngleService : DatabaseService<AngleModel>, IAngleService
    {
        public MvxObservableCollection<UnitViewItem> ReadAll()
        {
            // Each call builds a new collection, keeping the items in the order Read yields them.
            return new MvxObservableCollection<UnitViewItem>(Read().Select(AngleViewItemFactory.Create));
        }   
    }
}
