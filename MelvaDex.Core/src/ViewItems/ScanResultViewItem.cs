/*
 * One product row of a scan result. Probability may be null. Icons is an MvvmCross observable
 * collection, so adding or removing icons raises collection-change notifications.
 */
using MvvmCross.ViewModels;

namespace MelvaDex.Core.ViewItems
{
    public class ScanResultViewItem
    {
        public string ImageUri { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string ModelNr { get; set; }

        public double? Probability { get; set; }

        public string URL { get; set; }

        public MvxObservableCollection<ScanResultIconViewItem> Icons { get; set; }
    }
}
