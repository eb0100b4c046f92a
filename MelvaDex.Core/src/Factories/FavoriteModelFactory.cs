/*
 * Creates new favorite records, each with a fresh random GUID string as its Id and the current UTC
 * time as its timestamp.
 */
using System;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class FavoriteModelFactory
    {
        public static FavoriteModel Create(string title, string subtitle,  string url)
        {
            return new FavoriteModel
            {
                Id = Guid.NewGuid().ToString(),
                Title = title,
                Subtitle = subtitle,
                Url = url,
                TimeStamp = DateTimeOffset.UtcNow
            };
        }

        /// <summary>
        /// Same as the overload above, but for favorites without a subtitle: Subtitle is set to an
        /// empty string so it is never left unset.
        /// </summary>
        public static FavoriteModel Create(string title, string url)
        {
            return new FavoriteModel
            {
                Id = Guid.NewGuid().ToString(),
                Title = title,
                Subtitle = "",
                Url = url,
                TimeStamp = DateTimeOffset.UtcNow
            };
        }
    }
}
