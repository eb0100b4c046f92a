/*
 * Stores favorite URLs and answers membership and id lookups by exact URL match. A null URL counts
 * as not a favorite and has no id.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Favorite
{
    public class FavoriteService : DatabaseService<FavoriteModel>, IFavoriteService
    {
        public IObservable<FavoriteViewItem> ReadAll()
        {
            // There is no Defer here, so the database is read at call time rather than at
            // subscription.
            return Read().Select(FavoriteViewItemFactory.Create).ToObservable();
        }

        public bool IsFavorite(string url)
        {
            return url != null && GetInstance().All<FavoriteModel>().Any(item => item.Url.Equals(url));
        }

        public string GetId(string url)
        {
            // SingleOrDefault throws if two favorites share this URL. DeleteByUrl catches that
            // exception and only logs it.
            return url == null ? null : GetInstance().All<FavoriteModel>().SingleOrDefault(item => item.Url.Equals(url))
                ?.Id;
        }

        public void DeleteByUrl(string url)
        {
            try
            {
                var id = GetId(url);
                // A null id means no favorite has this URL, so nothing is deleted.
                if (id != null)
                {
                    var favoriteModel = GetInstance().Find<FavoriteModel>(id);
                    Delete(favoriteModel);
                }
            }
            catch (Exception)
            {
                Console.WriteLine($"No favorite with url: {url}");
            }
        }
    }
}
