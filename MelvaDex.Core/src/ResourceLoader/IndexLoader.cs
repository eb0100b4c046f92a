/*
 * Parses bundled index.json into an IndexDTO in the background, lazily and once per subscription.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.ResourceLoader
{
    public class IndexLoader
    {
        public IObservable<IndexDTO> LoadIndexDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.Read<IndexDTO>(Configuration.IndexPath)));
        }
    }
}
