/*
 * Reads and writes app files at native paths built by FileUtils. Country and language config files
 * are named by a prefix plus the id and are parsed as JSON synchronously. The other operations use
 * Observable.Start, which starts the work immediately on a background scheduler and hands the
 * result to subscribers.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Utils;

namespace MelvaDex.Core.Services.File
{
    public class FileService : IFileService
    {
        public IObservable<Unit> DeleteFile(string id)
        {
            // A null or empty id skips the delete and completes at once.
            return string.IsNullOrEmpty(id) ? Observable.Return(Unit.Default) : Observable.Start(() => FileUtils.DeleteFile(id));
        }

        public IObservable<byte[]> ReadBinaryFile(string id)
        {
            return Observable.Start(() => global::System.IO.File.ReadAllBytes(FileUtils.GetNativePath(id)));
        }

        public CountryResourceDTO ReadCountryFile(string id)
        {
            // For example, id "de" reads the file "country-de". A missing file or invalid JSON
            // throws to the caller.
            return JsonConvert.DeserializeObject<CountryResourceDTO>(global::System.IO.File.ReadAllText(FileUtils.GetNativePath("country-" + id)));
        }
        
        public LanguageResourceDTO ReadLanguageFile(string id)
        {
            // Same scheme with the "language-" prefix; CountryLanguageService.ChangeLanguage reads
            // its resources from this file.
            return JsonConvert.DeserializeObject<LanguageResourceDTO>(global::System.IO.File.ReadAllText(FileUtils.GetNativePath("language-" + id)));
        }

        public IObservable<Unit> WriteFile(string id, byte[] content)
        {
            // Null or empty content writes nothing, so an existing file keeps its old content.
            return content == null || content.Length == 0
                ? Observable.Return(Unit.Default)
                : Observable.Start(() => global::System.IO.File.WriteAllBytes(FileUtils.GetNativePath(id), content));
        }

        public IObservable<Unit> WriteFile(string id, string content)
        {
            // Like the byte version, an empty or null string writes nothing and completes at once.
            return string.IsNullOrEmpty(content) ? Observable.Return(Unit.Default) : Observable.Start(() => global::System.IO.File.WriteAllText(FileUtils.GetNativePath(id), content));
        }
    }
}
