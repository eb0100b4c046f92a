/*
 * Turns a mass category model into its view item. MassViewItemFactory converts each mass model
 * into a UnitViewItem, in source order, and these are collected with the category's ResourceId.
 */
using System.Linq;
using System.Reactive;
using MvvmCross.ViewModels;
using MelvaDex.Core.Factories.UnitConverter.Unit;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Factories.UnitConverter.Category
{
    public class CategoryMassViewItemFactory
    {
        public static CategoryMassViewItem Create(CategoryMassModel categoryMassModel)
        {
            var masses = new MvxObservableCollection<UnitViewItem>();
            // Select runs here only for its side effect: ToList forces the lazy query to execute,
            // and the Unit.Default results are discarded. An empty list gives empty Units.
            categoryMassModel.Masses.Select(mass =>
            {
                masses.Add(MassViewItemFactory.Create(mass));
                return System.Reactive.Unit.Default;
            }).ToList();
            return new CategoryMassViewItem {
                ResourceId = categoryMassModel.ResourceId,
                Units = masses
            };
        }
    }
}
