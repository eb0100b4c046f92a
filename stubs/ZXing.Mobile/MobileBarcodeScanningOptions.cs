// Stand-in for ZXing.Net.Mobile (not served here): the scanning options the QR scan screen hands to the scanner view.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        /// <summary>
        /// Barcode formats the scanner looks for; empty means every format ZXing.Net reads.
        /// </summary>
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }
}
