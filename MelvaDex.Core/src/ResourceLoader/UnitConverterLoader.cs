/*
 * Parses bundled unit_conversion.json into a UnitConverterDTO on a background scheduler, deferred
 * so that each subscription reads the file again.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.ResourceLoader
{
    public class UnitConverterLoader
    {
        public IObservable<UnitConverterDTO> LoadUnitConverterDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.Read<UnitConverterDTO>(Configuration.UnitConversionPath)));
        }
    }
}
