/*
 * Changes the country or language by id and checks whether a given pairing exists.
 */
namespace MelvaDex.Core.Services.CountryLanguage
{
    public interface ICountryLanguageService
    {
        void ChangeCountry(string id);

        void ChangeLanguage(string id);

        bool CountryLanguageExists(string countryId, string languageId);
    }
}
