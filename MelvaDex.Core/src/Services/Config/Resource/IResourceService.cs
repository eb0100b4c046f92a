/*
 * ResourceModel database service that also returns display text by key.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.Resource
{
    public interface IResourceService : IDatabaseService<ResourceModel>
    {
        string GetText(string key);
    }
}
