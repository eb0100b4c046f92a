/*
 * Reads bundled control_elements.json into a ControlElementsDTO on a background scheduler; Defer
 * postpones the read until subscription and repeats it for each subscriber.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.ResourceLoader
{
    public class ControlElementsLoader
    {
        public IObservable<ControlElementsDTO> LoadControlElementsDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.Read<ControlElementsDTO>(Configuration.ControlElementsPath)));
        }
    }
}
