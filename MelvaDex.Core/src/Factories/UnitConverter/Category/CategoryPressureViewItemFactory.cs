/*
 * Turns a pressure category model into its view item. PressureViewItemFactory converts each
 * pressure model into a UnitViewItem, in source order, and these are collected with the category's
 * ResourceId.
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
    public class CategoryPressureViewItemFactory
    {
        public static CategoryPressureViewItem Create(CategoryPressureModel categoryPressureModel)
        {
            var pressures = new MvxObservableCollection<UnitViewItem>();
            // Select runs here only for its side effect: ToList forces the lazy query to execute,
            // and the Unit.Default results are discarded. An empty list gives empty Units.
            categoryPressureModel.Pressures.Select(pressure =>
            {
                pressures.Add(PressureViewItemFactory.Create(pressure));
                return System.Reactive.Unit.Default;
            }).ToList();
            return new CategoryPressureViewItem {
                ResourceId = categoryPressureModel.ResourceId,
                Units = pressures
            };
        }
    }
}
