using System.Windows.Input;
using MvvmCross.Commands;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Favorite;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels
{
    /// <summary>
    /// A web page that can be kept as a favorite. Favorite follows Url, which the web client sets
    /// on every navigation inside the page.
    /// </summary>
    public class DorrerioWebViewModel : DorrerioBaseWebViewModel
    {
        private bool favorite;
        public bool Favorite
        {
            get => favorite;
            set
            {
                favorite = value;
                RaisePropertyChanged(() => Favorite);
            }
        }

        public ICommand FavoriteButtonCommand => new MvxCommand(ToggleFavorite);

        protected readonly IFavoriteService favoriteService;

        public DorrerioWebViewModel(IFavoriteService favoriteService)
        {
            this.favoriteService = favoriteService;
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Url))
                {
                    Favorite = favoriteService.IsFavorite(Url);
                }
            };
        }

        private void ToggleFavorite()
        {
            if (Favorite)
            {
                favoriteService.DeleteByUrl(Url);
            }
            else
            {
                favoriteService.Create(CreateFavorite());
            }
            Favorite = favoriteService.IsFavorite(Url);
        }

        /// <summary>
        /// The favorite is named after the page title.
        /// </summary>
        protected virtual FavoriteModel CreateFavorite() => FavoriteModelFactory.Create(Title, Url);
    }
}
