/*
 * Parses bundled media.json into a MediaDTO off the calling thread, once per subscription.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.ResourceLoader
{
    public class MediaLoader
    {
        public IObservable<MediaDTO> LoadMediaDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.Read<MediaDTO>(Configuration.MediaPath)));
        }
    }
}
