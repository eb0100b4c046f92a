/*
 * JSON wrapper whose "index" array deserializes into the Indices list of IndexModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class IndexDTO
    {
        [JsonProperty("index")]
        public List<IndexModel> Indices { get; set; }
    }
}
