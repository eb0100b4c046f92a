/*
 * Detection response: unique and request ids, language, country, a Complete flag and a list of
 * ScanResultDTO results.
 */
using System.Collections.Generic;

namespace MelvaDex.Core.DTOs
{
    public class DetectionResultDTO
    {
        public string UniqueId { get; set; }

        public string RequestId { get; set; }

        public string Language { get; set; }

        public string Country { get; set; }

        public bool Complete { get; set; }

        public List<ScanResultDTO> Results { get; set; }
    }
}
