/*
 * Wraps RestSharp calls to the backend as observables. Config documents come through GetConfigDTO,
 * which downloads BaseUrl/Resource/path with the API key and accept headers and deserializes the
 * JSON. The detection, deeplink and catalog calls send the API key and yield null on any status
 * other than 200 OK. The deeplink URLs are filled in with the country and language stored in
 * preferences, and the catalog URL with the language. Most calls use Observable.Start, which
 * begins the request as soon as the method is called and hands its single result to subscribers;
 * SendFeedback sends its request before returning.
 */
using System;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using RestSharp;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Services.Preferences;
using Newtonsoft.Json;

namespace MelvaDex.Core.Services.Rest
{
    public class RestService : IRestService
    {
        private readonly IPreferencesService preferencesService;

        public RestService(IPreferencesService preferencesService)
        {
            this.preferencesService = preferencesService;
        }


        /// <summary>
        /// Null or empty bodies are filtered out, so such a download completes without emitting; a
        /// body that is not valid JSON for T makes the deserializer throw inside Select, which
        /// reaches subscribers as OnError.
        /// </summary>
        private IObservable<T> GetConfigDTO<T>(string path)
        {
            var url = $"{Configuration.BaseUrl}/{Configuration.Resource}/{path}";
            return (from response in DownloadResourceFile(url)
                    where !string.IsNullOrEmpty(response)
                    select JsonConvert.DeserializeObject<T>(response));



        }


        public IObservable<IndexDTO> GetIndexDTO()
        {
            return GetConfigDTO<IndexDTO>(Configuration.IndexPath);
        }


        public IObservable<CountriesDTO> GetCountriesDTO()
        {
            return GetConfigDTO<CountriesDTO>(Configuration.CountriesPath);
        }

         public IObservable<LanguagesDTO> GetLanguagesDTO()
         {
             return GetConfigDTO<LanguagesDTO>(Configuration.LanguagesPath);
         }

         public IObservable<MediaDTO> GetMediaDTO()
         {
             return GetConfigDTO<MediaDTO>(Configuration.MediaPath);
         }

         public IObservable<UnitConverterDTO> GetUnitConverterDTO()
         {
             return GetConfigDTO<UnitConverterDTO>(Configuration.UnitConversionPath);
         }

         public IObservable<ControlElementsDTO> GetControlElementsDTO()
         {
             return GetConfigDTO<ControlElementsDTO>(Configuration.ControlElementsPath);
         }

         public IObservable<CountryResourceDTO> GetCountryResourceDTO(string countryId)
         {
             // The configured path is a format pattern into which the id is substituted;
             // GetConfigDTO then prefixes the base URL and resource segment.
             var url = string.Format(Configuration.CountryResourcePath,countryId);
             return GetConfigDTO<CountryResourceDTO>(url);
         }

         public IObservable<LanguageResourceDTO> GetLanguageResourceDTO(string languageId)
         {
             var url = string.Format(Configuration.LanguageResourcePath, languageId);
             return GetConfigDTO<LanguageResourceDTO>(url);
         }


         /// <summary>
         /// No API key or accept header is sent here, and the raw bytes are emitted whatever the
         /// status code.
         /// </summary>
         public IObservable<byte[]> DownloadImage(string url)
         {
             return Observable.Start(() =>
             {
                 var client = new RestClient(url);
                 var request = new RestRequest();
                 return client.Execute(request);
             }).Select(response => response.RawBytes);
         }

         /// <summary>
         /// Returns the response body whatever the status code; an error response's body is passed
         /// on to GetConfigDTO like any other unless it is empty.
         /// </summary>
         private IObservable<string> DownloadResourceFile(string url)
         {
             return Observable.Start(() =>
             {
                 var client = new RestClient(url);
                 var request = new RestRequest();

                 request.AddHeader(Configuration.APIKey, Configuration.APIValue);
                 request.AddHeader(Configuration.AcceptKey, Configuration.AcceptValue);
                 return client.Execute(request).Content;

             });

            
         }

         /// <summary>
         /// Client, header and JSON body are built on the calling thread, and only the POST runs
         /// inside Observable.Start. RestSharp's Timeout is in milliseconds, so the call is cut off
         /// after 2000 ms. A timed-out or non-OK response emits null rather than an error.
         /// </summary>
         public IObservable<DetectionResultDTO> PostDetection(DetectionRequestDTO requestDTO)
         {
             var url = $"{Configuration.BaseUrl}/{Configuration.Detection}";
             var client = new RestClient(url) {Timeout = 2000};
             var request = new RestRequest(Method.POST);
             request.AddHeader(Configuration.APIKey, Configuration.APIValue);
             var jsonPost = JsonConvert.SerializeObject(requestDTO);
             request.AddJsonBody(jsonPost);
             return Observable.Start(() =>
             {
                 var response = client.Post(request);
                 return response.StatusCode == HttpStatusCode.OK ? JsonConvert.DeserializeObject<DetectionResultDTO>(response.Content) : null;
             });
         }

         public IObservable<Unit> SendFeedback(string requestId, string resultId, string[] modelNumbers, int status)
         {
             var url = $"{Configuration.BaseUrl}/{Configuration.Feedback}";
             var client = new RestClient(url);
             // A POST, since RestSharp sends no body with a GET; with a body the ids go in the query.
             var request = new RestRequest(Method.POST);
             request.AddHeader(Configuration.APIKey, Configuration.APIValue);
             request.AddQueryParameter(Configuration.RequestIdKey, requestId);
             request.AddQueryParameter(Configuration.ResultIdKey, resultId);
             request.AddQueryParameter(Configuration.StatusKey, status.ToString());
             // A JSON array of strings, e.g. ["A1","B2"], sent as it is: AddJsonBody would
             // serialize that text once more into a JSON string.
             var body = JsonConvert.SerializeObject(modelNumbers);
             request.AddParameter("application/json", body, ParameterType.RequestBody);
             // Runs synchronously on the calling thread before the observable is returned; a failed
             // request completes the observable without a value.
             var response = client.Execute(request);
             return response.StatusCode == HttpStatusCode.OK ? Observable.Return(Unit.Default) : Observable.Empty<Unit>();
         }

         public IObservable<string> GetDeeplinkEan(string ean)
         {
             var url = $"{Configuration.BaseUrl}/{Configuration.DeeplinkEan}";
             // The configured deeplink path takes country, language and EAN as format arguments 0,
             // 1 and 2 in that order; an unset country or language preference becomes an empty
             // segment.
             url =string.Format(url, preferencesService.GetSelectedCountryPref(),preferencesService.GetSelectedLanguagePref(),ean);
             var client = new RestClient(url);
             var request = new RestRequest();
             request.AddHeader(Configuration.APIKey, Configuration.APIValue);
             return Observable.Start(() =>
             {
                 var response = client.Execute(request);
                 // Double quotes are stripped, so a body that is a quoted JSON string is emitted
                 // as its bare text.
                 return response.StatusCode == HttpStatusCode.OK ? response.Content.Replace("\"", "") : null;
             });
         }

         public IObservable<string> GetDeeplinkModel(string model)
         {
             var url = $"{Configuration.BaseUrl}/{Configuration.DeeplinkModel}";
             url = string.Format(url, preferencesService.GetSelectedCountryPref(), preferencesService.GetSelectedLanguagePref(), model);
             var client = new RestClient(url);
             var request = new RestRequest();
             request.AddHeader(Configuration.APIKey, Configuration.APIValue);
             return Observable.Start(() =>
             {
                 var response = client.Execute(request);
                 // Unlike GetDeeplinkEan, the body is returned with any quotes left in place.
                 return response.StatusCode == HttpStatusCode.OK ? response.Content : null;
             });
         }

         /// <summary>
         /// Redirects are not followed, so the 301 (Moved) response itself can be inspected, and
         /// the target is taken from its Location header.
         /// </summary>
         public IObservable<string> GetFullUrl(string redirectUrl)
         { 
             var client = new RestClient(redirectUrl) {FollowRedirects = false};
             var request = new RestRequest();
             return Observable.Start(() =>
             {
                 var restResponse = client.Execute(request);
                 if (restResponse.StatusCode == HttpStatusCode.Moved)
                 {
                     // Header names are case-insensitive; any other status or a missing header
                     // gives null.
                     return restResponse.Headers.ToList().Find(item => item.Name.Equals("location", StringComparison.OrdinalIgnoreCase))?.Value?.ToString();

                 }
             
                 return null;
             });


           
         }


         public IObservable<InstructionsDTO> GetInstructions(string searchText)
         {
             var lang = preferencesService.GetSelectedLanguagePref();
             // The search text is percent-escaped before it goes into the catalog URL pattern with
             // the selected language; for example "a b" becomes "a%20b". Non-OK responses emit
             // null, which InstructionService filters out.
             var url = string.Format(Configuration.CatalogUrl,Uri.EscapeDataString(searchText),lang);
             var client = new RestClient(url);
             var request = new RestRequest();
             request.AddHeader(Configuration.APIKey, Configuration.APIValue);
             return Observable.Start(() =>
             {
                 var response = client.Execute(request);
                 return response.StatusCode == HttpStatusCode.OK ? JsonConvert.DeserializeObject<InstructionsDTO>(response.Content) : null;
             });
         }

    }
}
