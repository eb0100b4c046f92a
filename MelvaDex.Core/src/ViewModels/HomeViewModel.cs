using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MelvaDex.Core.Messages;
using MelvaDex.Core.Services.Config.Home;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels
{
    /// <summary>
    /// The home tiles; a tapped tile runs its NavigationAction.
    /// </summary>
    public class HomeViewModel : DorrerioBaseViewModel
    {
        private MvxObservableCollection<HomeViewItem> items = new MvxObservableCollection<HomeViewItem>();
        public MvxObservableCollection<HomeViewItem> Items
        {
            get => items;
            set
            {
                items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public ICommand ItemSelectedCommand => new MvxCommand<HomeViewItem>((item) => { item?.NavigationAction?.Invoke(); });

        private readonly IHomeService homeService;
        private readonly IResourceService resourceService;

        /// <summary>
        /// Kept in a field: the messenger holds subscriptions weakly.
        /// </summary>
        private readonly MvxSubscriptionToken updateToken;

        public HomeViewModel(IHomeService homeService, IResourceService resourceService, IMvxMessenger messenger)
        {
            this.homeService = homeService;
            this.resourceService = resourceService;
            // Tile titles and URLs are resolved when the tiles are built, so a new country or
            // language rebuilds them.
            updateToken = messenger.Subscribe<UpdateCountryLanguageMessage>(_ => LoadUI());
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("home");
            Items = homeService.ReadAll();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            homeService.ClearNavigation();
        }
    }
}
