/*
 * Drives the drawer menu. Its items come from IMenuService, and its version and build strings come
 * from Xamarin.Essentials AppInfo. LoadUI runs at setup and again each time an
 * UpdateCountryLanguageMessage is published, replacing MenuItems. Choosing an item runs its
 * NavigationAction and then sets NavigationFinished.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using MelvaDex.Core.Messages;
using MelvaDex.Core.Services.Menu;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Menu
{
    /// <summary>
    /// The drawer menu with the app's version and build.
    /// </summary>
    public class MenuViewModel : DorrerioBaseViewModel
    {
        private MvxObservableCollection<MenuViewItem> menuItems = new MvxObservableCollection<MenuViewItem>();
        public MvxObservableCollection<MenuViewItem> MenuItems
        {
            get => menuItems;
            set { menuItems = value; RaisePropertyChanged(() => MenuItems); }
        }

        private string versionNumber;
        public string VersionNumber { get => versionNumber; set { versionNumber = value; RaisePropertyChanged(() => VersionNumber); } }

        private string buildNumber;
        public string BuildNumber { get => buildNumber; set { buildNumber = value; RaisePropertyChanged(() => BuildNumber); } }

        /// <summary>
        /// The view closes the drawer on every set, whatever the value.
        /// </summary>
        private bool navigationFinished;
        public bool NavigationFinished { get => navigationFinished; set { navigationFinished = value; RaisePropertyChanged(() => NavigationFinished); } }

        public ICommand ItemSelectedCommand => new MvxCommand<MenuViewItem>((item) =>
        {
            item?.NavigationAction?.Invoke();
            // This is set after the action has run, and also when the item or its action was null.
            // This class only ever sets it to true, which still notifies the view because every
            // set raises PropertyChanged.
            NavigationFinished = true;
        });

        private readonly IMenuService menuService;

        /// <summary>
        /// Kept in a field: the messenger holds subscriptions weakly.
        /// </summary>
        private readonly MvxSubscriptionToken updateToken;

        /// <summary>
        /// Subscribe, unlike SubscribeOnMainThread, calls LoadUI on whichever thread publishes the
        /// message.
        /// </summary>
        public MenuViewModel(IMenuService menuService, IMvxMessenger messenger)
        {
            this.menuService = menuService;
            // The menu stays on screen while settings change country or language.
            updateToken = messenger.Subscribe<UpdateCountryLanguageMessage>(_ => LoadUI());
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            MenuItems = menuService.ReadAll();
            // VersionString and BuildString describe the installed package, so reading them again
            // on each message gives the same values.
            VersionNumber = AppInfo.VersionString;
            BuildNumber = AppInfo.BuildString;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            menuService.ClearNavigation();
        }
    }
}
