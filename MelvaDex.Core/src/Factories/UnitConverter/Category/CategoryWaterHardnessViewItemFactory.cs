/*
 * Turns a water hardness category model into its view item. WaterHardnessViewItemFactory converts
 * each water hardness model into a UnitViewItem, in source order, and these are collected with the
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
    public class CategoryWaterHardnessViewItemFactory
    {
        public static CategoryWaterHardnessViewItem Create(CategoryWaterHardnessModel categoryWaterHardnessModel)
        {
            var waterHardnesses = new MvxObservableCollection<UnitViewItem>();
            // Select runs here only for its side effect: ToList forces the lazy query to execute,
            // and the Unit.Default results are discarded. An empty list gives empty Units.
            categoryWaterHardnessModel.WaterHardnesses.Select(waterHardness =>
            {
                waterHardnesses.Add(WaterHardnessViewItemFactory.Create(waterHardness));
                return System.Reactive.Unit.Default;
            }).ToList();
            return new CategoryWaterHardnessViewItem {
                ResourceId = categoryWaterHardnessModel.ResourceId,
                Units = waterHardnesses
            };
        }
    }
}
