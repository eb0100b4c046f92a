/*
 * Reads the legend entries from the legend service during Setup and exposes them as a bindable
 * collection.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Legend;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Scan
{
    public class LegendViewModel : BaseViewModel
    {
        private readonly ILegendService legendService;

        /// <summary>
        /// Starts empty rather than null, so a view bound before Setup shows nothing. Setup swaps
        /// in a new collection, and the setter's notification rebinds the view.
        /// </summary>
        private MvxObservableCollection<LegendViewItem> items = new MvxObservableCollection<LegendViewItem>();

        public MvxObservableCollection<LegendViewItem> Items
        {
            get => items;
            set
            {
                items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public LegendViewModel(ILegendService legendService)
        {
            this.legendService = legendService;
        }

        public override void Setup()
        {
            base.Setup();
            Items = legendService.ReadAll();
        }
    }
}
