/*
 * Maps every area model from the inherited Read through its factory into unit view items held in
 * an observable collection.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Services.UnitConverter.Unit.AreaService
{
    internal class AreaService : DatabaseService<AreaModel>, IAreaService
    {
        public MvxObservableCollection<UnitViewItem> ReadAll()
        {
            // Each call builds a fresh collection; an empty Read gives an empty collection, not
            // null.
            return new MvxObservableCollection<UnitViewItem>(Read().Select(AreaViewItemFactory.Create));
        }
    }
}
