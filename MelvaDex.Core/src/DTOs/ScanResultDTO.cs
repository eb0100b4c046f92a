/*
 * One detection match: a nullable probability, text and subtext, model and article numbers,
 * connected model numbers, thumbnail and catalog URLs, and a list of icon strings.
 */
using System.Collections.Generic;

namespace MelvaDex.Core.DTOs
{
    public class ScanResultDTO
    {
        public double? Propability { get; set; }

        public string Text { get; set; }

        public string SubText { get; set; }

        public string ModelNr { get; set; }

        public string ArticleNumber { get; set; }

        public List<string> ConnectedModelNrs { get; set; }

        public string ThumbnailUrl { get; set; }

        public List<string> Icons { get; set; }

        public string CatalogUrl { get; set; }
    }
}
