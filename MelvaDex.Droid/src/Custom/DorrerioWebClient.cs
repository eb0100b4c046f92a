using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Droid.Custom
{
    [Android.Runtime.Register("MelvaDex.Droid.Custom.DorrerioWebClient")]
    public class DorrerioWebClient : WebViewClient
    {
        private ProgressBar pBar;
        private DorrerioBaseWebViewModel viewModel;
        private Activity activity;

        public DorrerioWebClient(ProgressBar pBar, DorrerioBaseWebViewModel viewModel, Activity activity)
        {
            this.pBar = pBar;
            this.viewModel = viewModel;
            this.activity = activity;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();

            // This is a case-sensitive match on the whole URL: ".PDF", or a query after ".pdf",
            // takes the other branch. Matching URLs open in an external viewer through
            // ACTION_VIEW, and the web view stays on its page.
            if (url.EndsWith(".pdf"))
            {
                activity.StartActivity(new Intent(Intent.ActionView, request.Url));
                return true;
            }
            else
            {
                // The bar stays visible until OnPageFinished hides it.
                pBar.Visibility = ViewStates.Visible;
                viewModel.Url = url;
            }

            return base.ShouldOverrideUrlLoading(view, request);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            pBar.Visibility = ViewStates.Gone;
            base.OnPageFinished(view, url);
        }

        public override void OnLoadResource(WebView view, string url)
        {
            // Runs for every resource load, so the script is injected repeatedly. Each time it
            // sets window.onload to run RemoveHeaderScript.
            var script = "javascript:(window.onload = function() {" + viewModel.RemoveHeaderScript + "})()";
            view.LoadUrl(script);
        }
    }
}
