/*
 * Container for the list of MediaModel entries, with no mapping attributes.
 */
using System.Collections.Generic;
using MelvaDex.Core.Models.Configs;

namespace MelvaDex.Core.DTOs
{
    public class MediaDTO
    {
        public List<MediaModel> Media { get; set; }
    }
}
