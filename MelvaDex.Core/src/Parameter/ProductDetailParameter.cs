namespace MelvaDex.Core.Parameter
{
    /// <summary>
    /// A product page opened from a scan result; the ids and model number go back with the feedback.
    /// </summary>
    public class ProductDetailParameter : WebViewParameter
    {
        public string RequestId { get; set; }

        public string ResultId { get; set; }

        public string ModelNr { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }
    }
}
