/*
 * Container for the list of LanguageModel entries, with no mapping attributes.
 */
using System.Collections.Generic;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class LanguagesDTO
    {
        public List<LanguageModel> Languages { get; set; }
    }
}
