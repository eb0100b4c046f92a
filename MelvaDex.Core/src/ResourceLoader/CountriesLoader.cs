/*
 * Parses bundled countries.json into a CountriesDTO off the calling thread, reading it afresh for
 * each subscriber because of Defer.
 */
using System;
using System.Reactive.Linq;
using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.ResourceLoader
{
    public class CountriesLoader
    {
        public IObservable<CountriesDTO> LoadCountriesDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.Read<CountriesDTO>(Configuration.CountriesPath)));
        }
    }
}
