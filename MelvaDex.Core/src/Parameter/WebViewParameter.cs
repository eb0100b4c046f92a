/*
 * Web view navigation argument: the page address plus flags for the home, scan and close controls.
 */
namespace MelvaDex.Core.Parameter
{
    public class WebViewParameter
    {
        public string Url { get; set; }

        public bool ShowHomeNavigation { get; set; }

        public bool ShowScanNavigation { get; set; }

        public bool ShowCloseIcon { get; set; }
    }
}
