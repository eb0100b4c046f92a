/*
 * JSON wrapper whose "value" array deserializes into the Instructions list of InstructionModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelvaDex.Core.Models;

namespace MelvaDex.Core.DTOs
{
    public class InstructionsDTO
    {
        [JsonProperty("value")]
        public List<InstructionModel> Instructions { get; set; }
    }
}
