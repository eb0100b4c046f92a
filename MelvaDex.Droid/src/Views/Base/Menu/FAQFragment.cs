/*
 * Shows the FAQ page by loading the view model's Url into a web view. The web view uses JavaScript
 * and fit-to-width settings. The progress bar, view model and activity are handed to a custom web
 * client.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Menu;
using MelvaDex.Droid.Custom;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace MelvaDex.Droid.Views.Base.Menu
{
	/// <summary>
	/// Shown in the main page container and not added to the back stack.
	/// </summary>
	[MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, AddToBackStack = false)]
	public class FAQFragment : BaseFragment<FAQViewModel>
	{
		protected override int LayoutId => Resource.Layout.fragment_faq;

		protected WebView WebView { get; set; }

		protected ProgressBar ProgressBar { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			ProgressBar = view.FindViewById<ProgressBar>(Resource.Id.pb_progress);
			// Tints the indeterminate spinner with the black colour resource, resolved through the
			// fragment's Context.
			ProgressBar.IndeterminateDrawable.SetTint(AndroidX.Core.Content.ContextCompat.GetColor(Context, Resource.Color.black));

			WebView = view.FindViewById<WebView>(Resource.Id.webview_faq);
			// The progress bar has to be found first because the client is constructed with it.
			WebView.SetWebViewClient(new DorrerioWebClient(ProgressBar, ViewModel, Activity));
			WebView.ScrollBarStyle = ScrollbarStyles.InsideOverlay;
			WebView.Settings.JavaScriptEnabled = true;
			// Overview mode together with a wide viewport lets pages laid out for wider screens
			// scale to the web view's width.
			WebView.Settings.LoadWithOverviewMode = true;
			WebView.Settings.UseWideViewPort = true;
			// Loading comes last so the first page load already uses the client and settings set
			// above.
			WebView.LoadUrl(ViewModel.Url);

			return view;
		}
	}
}
