/*
 * Turns a volume category model into its view item. VolumeViewItemFactory converts each volume
 * model into a UnitViewItem, in source order, and these are collected with the category's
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
    public class CategoryVolumeViewItemFactory
    {
        public static CategoryVolumeViewItem Create(CategoryVolumeModel categoryVolumeModel)
        {
            var volumes = new MvxObservableCollection<UnitViewItem>();
            // Select runs here only for its side effect: ToList forces the lazy query to execute,
            // and the Unit.Default results are discarded. An empty list gives empty Units.
            categoryVolumeModel.Volumes.Select(volume =>
            {
                volumes.Add(VolumeViewItemFactory.Create(volume));
                return System.Reactive.Unit.Default;
            }).ToList();
            return new CategoryVolumeViewItem {
                ResourceId = categoryVolumeModel.ResourceId,
                Units = volumes
            };
        }
    }
}
