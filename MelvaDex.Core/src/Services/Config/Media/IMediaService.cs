/*
 * Database service for MediaModel records that adds no members of its own.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.Media
{
    public interface IMediaService : IDatabaseService<MediaModel>
    {
    }
}
