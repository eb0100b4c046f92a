/*
 * Shows the legal pages supplied by ILegalService. Setup runs LoadUI once. LoadUI sets the title
 * and copies ReadAll's observable into Items, blocking until that sequence completes. A selected
 * row runs its NavigationAction when it has one. Every appearance calls the service's
 * ClearNavigation.
 */
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Legal;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Menu
{
    /// <summary>
    /// Lists the legal pages; each opens in a web page.
    /// </summary>
    public class LegalViewModel : DorrerioBaseViewModel
    {
        private MvxObservableCollection<LegalViewItem> items = new MvxObservableCollection<LegalViewItem>();
        public MvxObservableCollection<LegalViewItem> Items
        {
            get => items;
            set { items = value; RaisePropertyChanged(() => Items); }
        }

        /// <summary>
        /// A null item, or a null NavigationAction, makes the command do nothing.
        /// </summary>
        public ICommand ItemSelectedCommand => new MvxCommand<LegalViewItem>((item) => { item?.NavigationAction?.Invoke(); });

        private readonly ILegalService legalService;
        private readonly IResourceService resourceService;

        public LegalViewModel(ILegalService legalService, IResourceService resourceService)
        {
            this.legalService = legalService;
            this.resourceService = resourceService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("legal");
            // The list is read only during setup, so returning to this page does not reload it.
            Items = new MvxObservableCollection<LegalViewItem>(legalService.ReadAll().ToEnumerable());
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            legalService.ClearNavigation();
        }
    }
}
