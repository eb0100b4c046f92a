/*
 * Shows the configurator list supplied by IConfiguratorService, with its texts taken from
 * IResourceService. Prepare stores the empty-state icon id. Setup runs LoadUI once, which sets the
 * title, the empty text and Items. A selected row runs its own NavigationAction. On every
 * appearance the view model calls the service's ClearNavigation.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Configurator;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels
{
    /// <summary>
    /// Lists the configurators; each opens its page. The parameter is the empty-state icon id.
    /// </summary>
    public class ConfiguratorViewModel : DorrerioBaseViewModel, IMvxViewModel<string>
    {
        private string emptyTitle;
        public string EmptyTitle { get => emptyTitle; set { emptyTitle = value; RaisePropertyChanged(() => EmptyTitle); } }

        private string emptyIconId;
        public string EmptyIconId { get => emptyIconId; set { emptyIconId = value; RaisePropertyChanged(() => EmptyIconId); } }

        private MvxObservableCollection<ConfiguratorViewItem> items = new MvxObservableCollection<ConfiguratorViewItem>();
        public MvxObservableCollection<ConfiguratorViewItem> Items
        {
            get => items;
            set { items = value; RaisePropertyChanged(() => Items); }
        }

        /// <summary>
        /// A new command is built each time the property is read. A null item, or an item whose
        /// NavigationAction is null, does nothing.
        /// </summary>
        public ICommand ItemSelectedCommand => new MvxCommand<ConfiguratorViewItem>((item) => { item?.NavigationAction?.Invoke(); });

        private readonly IConfiguratorService configuratorService;
        private readonly IResourceService resourceService;

        public ConfiguratorViewModel(IConfiguratorService configuratorService, IResourceService resourceService)
        {
            this.configuratorService = configuratorService;
            this.resourceService = resourceService;
        }

        public void Prepare(string parameter)
        {
            EmptyIconId = parameter;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("configurator_title");
            EmptyTitle = resourceService.GetText("empty_configurators");
            // Items takes the instance that ReadAll returns. The setter raises PropertyChanged, so
            // the bound list switches to that collection.
            Items = configuratorService.ReadAll();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // This runs on every appearance, after the base call, not only on the first one.
            configuratorService.ClearNavigation();
        }
    }
}
