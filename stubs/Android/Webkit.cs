// Stand-in for Android.Webkit (not served here): a WebView that records its page and runs its WebViewClient's callbacks; no page is fetched or shown.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        private readonly List<string> history = new List<string>();
        private WebViewClient client = new WebViewClient();

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The page shown (or loading).</summary>
        public string Url => history.Count > 0 ? history[history.Count - 1] : null;

        public void SetWebViewClient(WebViewClient webViewClient) => client = webViewClient ?? new WebViewClient();

        /// <summary>Opens a page: its load starts and finishes on the UI queue (OnPageStarted, OnLoadResource,
        /// OnPageFinished). A "javascript:" URL runs a script in the page instead, which is inert.</summary>
        public void LoadUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.StartsWith("javascript:"))
                return;
            history.Add(url);
            Load(url);
        }

        /// <summary>Host-facing: a link followed inside the page; the client may take it over.</summary>
        public void Navigate(string url)
        {
            if (!client.ShouldOverrideUrlLoading(this, new WebResourceRequest(Net.Uri.Parse(url))))
                LoadUrl(url);
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (!CanGoBack())
                return;
            history.RemoveAt(history.Count - 1);
            Load(Url);
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
        }

        private void Load(string url) => Post(() =>
        {
            client.OnPageStarted(this, url, null);
            client.OnLoadResource(this, url);
            client.OnPageFinished(this, url);
        });

        private sealed class WebResourceRequest : IWebResourceRequest
        {
            public WebResourceRequest(Net.Uri url)
            {
                Url = url;
            }

            public Net.Uri Url { get; }

            public bool IsForMainFrame => true;

            public string Method => "GET";
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        /// <summary>False lets the WebView load the URL itself.</summary>
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnLoadResource(WebView view, string url)
        {
        }
    }

    public interface IWebResourceRequest
    {
        Net.Uri Url { get; }

        bool IsForMainFrame { get; }

        string Method { get; }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }
    }
}
