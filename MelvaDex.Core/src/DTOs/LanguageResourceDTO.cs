/*
 * Resource data for one language: a version number and a list of ResourceModel entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class LanguageResourceDTO
    {
        public double Version { get; set; }

        public List<ResourceModel> Resources { get; set; }

        /// <summary>
        /// Returns the whole object as JSON through Newtonsoft.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
