/*
 * JSON wrapper whose "control_elements" array Newtonsoft deserializes into a list of
 * ControlElementModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class ControlElementsDTO
    {
        [JsonProperty("control_elements")]
        public List<ControlElementModel> ControlElements { get; set; }
    }
}
