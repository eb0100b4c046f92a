/*
 * Extends the IndexModel database service with one float version getter each for countries,
 * languages, media, unit conversion and control elements.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;

namespace MelvaDex.Core.Services.Config.Index
{
    public interface IIndexService : IDatabaseService<IndexModel>
    {
        float GetCountriesVersion();

        float GetLanguageVersion();

        float GetMediaVersion();

        float GetUnitConversionVersion();

        float GetControlElementsVersion();
    }
}
