/*
 * Container for the list of CountryModel entries, with no mapping attributes.
 */
using System.Collections.Generic;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class CountriesDTO
    {
        public List<CountryModel> Countries { get; set; }
    }
}
