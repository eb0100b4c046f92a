/*
 * Exposes each backend request as an IObservable that emits its result. These results are the
 * index and resource DTOs, which use the same types the bundled-resource loaders produce, plus
 * per-country and per-language resources, image bytes, detection results and deeplink or full-URL
 * strings. SendFeedback emits only Unit and sends a request id, a result id, model numbers and an
 * integer status.
 */
using System;
using System.Reactive;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.Services.Rest
{
    public interface IRestService
    {
        IObservable<IndexDTO> GetIndexDTO();

        IObservable<CountriesDTO> GetCountriesDTO();

        IObservable<LanguagesDTO> GetLanguagesDTO();

        IObservable<MediaDTO> GetMediaDTO();

        IObservable<UnitConverterDTO> GetUnitConverterDTO();

        IObservable<ControlElementsDTO> GetControlElementsDTO();

        IObservable<CountryResourceDTO> GetCountryResourceDTO(string countryId);

        IObservable<LanguageResourceDTO> GetLanguageResourceDTO(string languageId);

        IObservable<byte[]> DownloadImage(string url);

        IObservable<DetectionResultDTO> PostDetection(DetectionRequestDTO requestDTO);

        IObservable<Unit> SendFeedback(string requestId, string resultId, string[] modelNumbers, int status);

        IObservable<string> GetDeeplinkEan(string ean);

        IObservable<string> GetDeeplinkModel(string model);

        IObservable<string> GetFullUrl(string redirectUrl);

        IObservable<InstructionsDTO> GetInstructions(string searchText);
    }
}
