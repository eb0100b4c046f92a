/*
 * Reads country or language resource files by id as DTOs, and writes files by id from bytes or
 * text, returning an observable that signals completion.
 */
using System;
using System.Reactive;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.Services.File
{
    public interface IFileService
    {
        CountryResourceDTO ReadCountryFile(string id);

        LanguageResourceDTO ReadLanguageFile(string id);

        IObservable<Unit> WriteFile(string id, byte[] content);

        IObservable<Unit> WriteFile(string id, string content);
    }
}
