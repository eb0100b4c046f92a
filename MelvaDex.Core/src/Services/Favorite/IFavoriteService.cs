/*
 * Favorite storage contract that checks and deletes entries by page URL and streams all favorites
 * as FavoriteViewItem values.
 */
using System;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Favorite
{
    public interface IFavoriteService : IDatabaseService<FavoriteModel>
    {
        IObservable<FavoriteViewItem> ReadAll();

        bool IsFavorite(string url);

        void DeleteByUrl(string url);
    }
}
