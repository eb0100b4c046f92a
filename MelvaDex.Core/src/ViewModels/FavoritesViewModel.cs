/*
 * Shows the stored favorites from IFavoriteService, with texts from IResourceService. Setup sets
 * only the title and the empty text; the rows themselves are loaded in ViewAppearing. Delete
 * removes one row from both the store and Items, using its index. Selecting a row opens its Url in
 * DorrerioWebViewModel with home navigation shown.
 */
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Favorite;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels
{
    /// <summary>
    /// Lists the stored favorites; a row opens its page, a swipe deletes it. The parameter is the
    /// empty-state icon id.
    /// </summary>
    public class FavoritesViewModel : DorrerioBaseViewModel, IMvxViewModel<string>
    {
        private string emptyTitle;
        public string EmptyTitle { get => emptyTitle; set { emptyTitle = value; RaisePropertyChanged(() => EmptyTitle); } }

        private string emptyIconId;
        public string EmptyIconId { get => emptyIconId; set { emptyIconId = value; RaisePropertyChanged(() => EmptyIconId); } }

        private MvxObservableCollection<FavoriteViewItem> items = new MvxObservableCollection<FavoriteViewItem>();
        public MvxObservableCollection<FavoriteViewItem> Items
        {
            get => items;
            set { items = value; RaisePropertyChanged(() => Items); }
        }

        /// <summary>
        /// A new command is built on each read. Navigate ignores a null item.
        /// </summary>
        public ICommand ItemSelectedCommand => new MvxCommand<FavoriteViewItem>(Navigate);

        private readonly IFavoriteService favoriteService;
        private readonly IResourceService resourceService;

        public FavoritesViewModel(IFavoriteService favoriteService, IResourceService resourceService)
        {
            this.favoriteService = favoriteService;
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
            Title = resourceService.GetText("favorites_title");
            EmptyTitle = resourceService.GetText("empty_favorites");
        }

        /// <summary>
        /// Read again on every appearance: an opened page may have removed its favorite.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // ToEnumerable turns ReadAll's observable into a blocking sequence. The collection
            // constructor drains it, so this line returns only after that sequence completes.
            Items = new MvxObservableCollection<FavoriteViewItem>(favoriteService.ReadAll().ToEnumerable());
        }

        /// <summary>
        /// position is the row's index in Items.
        /// </summary>
        public void Delete(int position)
        {
            // An index outside Items throws ArgumentOutOfRangeException before anything is
            // deleted.
            var item = Items[position];
            // The store record is read again by the row's Id, and that record, not the row, is
            // what the service deletes.
            favoriteService.Delete(favoriteService.Read(item.Id));
            // Removing the row raises a collection change, so it leaves the bound list without the
            // store being read again.
            Items.Remove(item);
        }

        private void Navigate(FavoriteViewItem item)
        {
            if (item != null)
            {
                NavigateTo<DorrerioWebViewModel, WebViewParameter>(new WebViewParameter { Url = item.Url, ShowHomeNavigation = true });
            }
        }
    }
}
