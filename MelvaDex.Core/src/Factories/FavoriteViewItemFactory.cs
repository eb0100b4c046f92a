/*
 * Builds favorite list items from a stored model or from raw fields. Both overloads resolve
 * IResourceService from the MvvmCross IoC container on every call, so the service must be
 * registered first. The delete label is looked up under the "delete" key each time.
 */
using MvvmCross;
using Realms;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class FavoriteViewItemFactory
    {
        public static FavoriteViewItem Create(FavoriteModel model)
        {
            var resourceService = Mvx.IoCProvider.Resolve<IResourceService>();

            return new FavoriteViewItem
            {
                Id = model.Id,
                Title = model.Title,
                Subtitle = model.Subtitle,
                Url = model.Url,
                DeleteTitle = resourceService.GetText("delete")
            };
        }

        public static FavoriteViewItem Create(string id, string title, string subtitle, string url)
        {
            var resourceService = Mvx.IoCProvider.Resolve<IResourceService>();

            return new FavoriteViewItem
            {
                Id = id,
                Title = title,
                Subtitle = subtitle,
                Url = url,
                DeleteTitle = resourceService.GetText("delete")
            };
        }
    }
}
