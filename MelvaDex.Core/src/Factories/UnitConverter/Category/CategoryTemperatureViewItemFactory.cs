/*
 * Turns a temperature category model into its view item. TemperatureViewItemFactory converts each
 * temperature model into a UnitViewItem, in source order, and these are collected with the
 * category's ResourceId.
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
    public class CategoryTemperatureViewItemFactory
    {
        public static CategoryTemperatureViewItem Create(CategoryTemperatureModel categoryTemperatureModel)
        {
            var temperatures = new MvxObservableCollection<UnitViewItem>();
            // Select runs here only for its side effect: ToList forces the lazy query to execute,
            // and the Unit.Default results are discarded. An empty list gives empty Units.
            categoryTemperatureModel.Temperatures.Select(temperature =>
            {
                temperatures.Add(TemperatureViewItemFactory.Create(temperature));
                return System.Reactive.Unit.Default;
            }).ToList();
            return new CategoryTemperatureViewItem {
                ResourceId = categoryTemperatureModel.ResourceId,
                Units = temperatures
            };
        }
    }
}
