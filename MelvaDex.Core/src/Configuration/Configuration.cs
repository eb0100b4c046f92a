/*
 * Holds the core's fixed strings: bundled resource file names, REST path templates, HTTP header
 * pairs, JSON and storage keys, plus two backend URLs that can be reassigned at run time. File
 * names such as CountriesPath are read through BundledResource by the resource loaders. Every
 * template containing {0}, {1} or {2} takes its values through string.Format.
 */
using System;

namespace MelvaDex.Core
{
    /// <summary>
    /// Backend paths, header names and keys. BaseUrl and CatalogUrl are settings: the start program
    /// and the tests point them at the backend they run (MELVADEX_BASE_URL in the environment, or set
    /// here before the app starts).
    /// </summary>
    public static class Configuration
    {
        public const ulong DatabaseVersion = 1;

        /// <summary>
        /// Falls back to the local default only when the variable is unset.
        /// </summary>
        public static string BaseUrl { get; set; } = Environment.GetEnvironmentVariable("MELVADEX_BASE_URL") ?? "http://localhost:5080";

        /// <summary>Full catalog search URL: {0} the search text, {1} the language.</summary>
        public static string CatalogUrl { get; set; } = Environment.GetEnvironmentVariable("MELVADEX_CATALOG_URL") ?? BaseUrl + "/catalog/search?q={0}&lang={1}";

        public const string Resource = "config";
        public const string IndexPath = "index.json";
        public const string CountriesPath = "countries.json";
        public const string LanguagesPath = "languages.json";
        public const string MediaPath = "media.json";
        public const string UnitConversionPath = "unit_conversion.json";
        public const string ControlElementsPath = "control_elements.json";
        /// <summary>
        /// For example, string.Format with id "de" gives "country-de.json".
        /// </summary>
        public const string CountryResourcePath = "country-{0}.json";
        public const string LanguageResourcePath = "language-{0}.json";

        public const string Detection = "detection";
        public const string Feedback = "feedback";
        /// <summary>
        /// {2} receives the EAN or model number; {0} and {1} come from the caller.
        /// </summary>
        public const string DeeplinkEan = "deeplink/{0}/{1}/ean/{2}";
        public const string DeeplinkModel = "deeplink/{0}/{1}/model/{2}";

        public const string APIKey = "X-Api-Key";
        public const string APIValue = "melvadex-app";
        public const string AcceptKey = "Accept";
        public const string AcceptValue = "application/json";

        public const string RequestIdKey = "request_id";
        public const string ResultIdKey = "result_id";
        public const string StatusKey = "status";

        public const string CountriesKey = "countries";
        public const string LanguagesKey = "languages";
        public const string MediaKey = "media";
        public const string UnitConversionKey = "unit_conversion";
        public const string ControlElementsKey = "control_elements";

        /// <summary>
        /// Same pattern without the file suffix: id "de" gives "country-de".
        /// </summary>
        public const string CountryResourceKey = "country-{0}";
        public const string LanguageResourceKey = "language-{0}";

        public const string PresentationKeyReplace = "presentation_replace";
        public const string PresentationKeyScanNavigation = "presentation_scan_navigation";

        public const string Space = " ";
        public const string StarWithSpace = "* ";
    }
}
