/*
 * WebsiteModel database service that also returns a URL string for a given key.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.Website
{
    public interface IWebsiteService : IDatabaseService<WebsiteModel>
    {
        string GetUrl(string key);
    }
}
