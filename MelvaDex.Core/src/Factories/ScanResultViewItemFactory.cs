/*
 * Builds scan-result items, turning a list of legend ids into colored icons. Each icon's media id
 * and color come from ILegendService, which is resolved from the IoC container each time icons are
 * built.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Legend;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class ScanResultViewItemFactory
    {
        public static ScanResultViewItem Create(string imageUri, string title, string subtitle, string modelNr, double? probability, string url, List<string> icons)
        {
            return new ScanResultViewItem
            {
                ImageUri = imageUri,
                Title = title,
                Subtitle = subtitle,
                ModelNr = modelNr, 
                Probability = probability, 
                URL = url, 
                Icons = CreateIconCollection(icons)
            };
        }

        /// <summary>
        /// Icons keep the order of the input ids, and each id is resolved twice, once for the media
        /// id and once for the color. A null list makes Select throw ArgumentNullException; an
        /// empty list gives an empty collection.
        /// </summary>
        private static MvxObservableCollection<ScanResultIconViewItem> CreateIconCollection(List<string> icons)
        {
            var legendService = Mvx.IoCProvider.Resolve<ILegendService>();

            return new MvxObservableCollection<ScanResultIconViewItem>(
                icons.Select(id => ScanResultIconViewItemFactory.Create(legendService.GetMediaIdById(id), legendService.GetColorById(id))).ToList());
        }
    }
}
