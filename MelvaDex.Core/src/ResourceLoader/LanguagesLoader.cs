/*
 * Parses bundled languages.json into a LanguagesDTO in the background; nothing is read until
 * subscription, and each subscriber triggers its own read.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.ResourceLoader
{
    public class LanguagesLoader
    {
        public IObservable<LanguagesDTO> LoadLanguagesDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.Read<LanguagesDTO>(Configuration.LanguagesPath)));
        }
    }
}
