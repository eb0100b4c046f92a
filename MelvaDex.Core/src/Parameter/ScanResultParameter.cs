using MelvaDex.Core.DTOs;

namespace MelvaDex.Core.Parameter
{
    /// <summary>
    /// The scanned photo and the detection answer for it, handed from the scan to its result page.
    /// </summary>
    public class ScanResultParameter
    {
        public byte[] ImageBytes { get; set; }

        public DetectionResultDTO Result { get; set; }
    }
}
