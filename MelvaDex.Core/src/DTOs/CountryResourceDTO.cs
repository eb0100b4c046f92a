/*
 * Resource data for one country: a version number and lists of home, tool, configurator, website
 * and legend models. The JSON key "home" maps to Homes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class CountryResourceDTO
    {
        public double Version { get; set; }

        [JsonProperty("home")]
        public List<HomeModel> Homes { get; set; }

        public List<ToolModel> Tools { get; set; }

        public List<ConfiguratorModel> Configurators { get; set; }

        public List<WebsiteModel> Websites { get; set; }

        public List<LegendModel> Legend { get; set; }

        /// <summary>
        /// Serializes the whole object to JSON with the Newtonsoft defaults.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
