/*
 * Turns an angle category model into its view item. AngleViewItemFactory converts each angle model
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
    public class CategoryAngleViewItemFactory
    {
        public static CategoryAngleViewItem Create(CategoryAngleModel categoryAngleModel)
        {
            var angles = new MvxObservableCollection<UnitViewItem>();
            // Select runs here only for its side effect: ToList forces the lazy query to execute,
            // and the Unit.Default results are discarded. An empty list gives empty Units.
            categoryAngleModel.Angles.Select(angle =>
            {
                angles.Add(AngleViewItemFactory.Create(angle));
                return System.Reactive.Unit.Default;
            }).ToList();
            return new CategoryAngleViewItem {
                ResourceId = categoryAngleModel.ResourceId,
                Units = angles
            };
        }
    }
}
