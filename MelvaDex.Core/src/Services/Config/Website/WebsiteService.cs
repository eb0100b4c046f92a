/*
 * Resolves a website key to its URL in two steps: the website entry gives a resource id, and the
 * resource service turns that id into text for the selected language. An unknown key leaves model
 * null, and the lookup throws.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.Website
{
    public class WebsiteService : DatabaseService<WebsiteModel>, IWebsiteService
    {
        private readonly IResourceService resourceService;
        public WebsiteService(IResourceService resourceService)
        {
            this.resourceService = resourceService;
        }

        public string GetUrl(string key)
        {
            var model = Read(key);
            return resourceService.GetText(model.UrlResourceId);
        }
    }
}
