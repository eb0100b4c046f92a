using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using MelvaDex.Core.Utils;

namespace MelvaDex.Core.ResourceLoader
{
    /// <summary>
    /// Reads the files shipped in Data/ (embedded resources named by file name). Text files may
    /// hold the placeholder "{base}", which is replaced by Configuration.BaseUrl, so bundled URLs
    /// follow the configured backend.
    /// </summary>
    internal static class BundledResource
    {
        public const string BasePlaceholder = "{base}";

        public static string[] Names() => typeof(BundledResource).Assembly.GetManifestResourceNames();

        public static bool Exists(string name) => Names().Contains(name);

        public static byte[] ReadBytes(string name)
        {
            using (var stream = typeof(BundledResource).Assembly.GetManifestResourceStream(name))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        public static string ReadText(string name)
        {
            using (var stream = typeof(BundledResource).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Replace(BasePlaceholder, Configuration.BaseUrl.TrimEnd('/'));
            }
        }

        public static T Read<T>(string name) => JsonConvert.DeserializeObject<T>(ReadText(name));

        /// <summary>
        /// For per-country / per-language files (pathFormat e.g. "country-{0}.json"): writes every
        /// bundled one to FileUtils.GetNativePath(string.Format(keyFormat, id)), where
        /// FileService.ReadCountryFile/ReadLanguageFile look for them, and reads the one of id, or
        /// of fallbackId when id is not bundled.
        /// </summary>
        public static T ReadSelected<T>(string pathFormat, string keyFormat, string id, string fallbackId)
        {
            var parts = pathFormat.Split(new[] { "{0}" }, StringSplitOptions.None);
            foreach (var name in Names().Where(n => n.StartsWith(parts[0], StringComparison.Ordinal) && n.EndsWith(parts[1], StringComparison.Ordinal)))
            {
                var fileId = name.Substring(parts[0].Length, name.Length - parts[0].Length - parts[1].Length);
                File.WriteAllText(FileUtils.GetNativePath(string.Format(keyFormat, fileId)), ReadText(name));
            }
            var selected = string.Format(pathFormat, id);
            return Read<T>(Exists(selected) ? selected : string.Format(pathFormat, fallbackId));
        }
    }
}
