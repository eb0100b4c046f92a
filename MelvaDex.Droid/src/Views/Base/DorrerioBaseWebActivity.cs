/*
 * Portrait web screen that loads the view model's Url in a WebView with JavaScript enabled, using
 * a custom client that receives the progress bar, the view model and the activity. Optional menu
 * items send scan and home choices to view model commands. The toolbar navigation button and the
 * Back key both step back through web history before closing the view model. The concrete class
 * pairs the generic base with the default view model and its layout.
 */
using AndroidX.AppCompat.Widget;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Extensions;
using MvvmCross.ViewModels;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Views;
using Android.Widget;
using System;
using MelvaDex.Core.Resources;

namespace MelvaDex.Droid.Views.Base
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
	public class DorrerioBaseWebActivity : DorrerioBaseWebActivity<DorrerioBaseWebViewModel>
	{
		protected override int LayoutId => Resource.Layout.obvoDex_WebView_Layout;

	}

	[Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
	public abstract class DorrerioBaseWebActivity<VM> : BaseToolbarActivity<VM>, IMenuItemOnMenuItemClickListener where VM : DorrerioBaseWebViewModel
	{
		protected WebView WebView { get; set; }
		protected ProgressBar ProgressBar { get; set; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// The progress bar is looked up first because the web client is built with it.
			SetUpProgressBar();
			SetUpWebView();

			if (ViewModel.ShowCloseIcon)
			{
				Toolbar.SetNavigationIcon(Resource.Drawable.ic_close);
			}
			// This handler is attached whether or not the close icon was set, so the close icon
			// and the up arrow behave the same way.
			Toolbar.NavigationClick += (sender, e) =>
			{
				NavigateBack();
			};
		}

		void SetUpProgressBar()
		{
			ProgressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
		}

		void SetUpWebView()
		{
			WebView = FindViewById<WebView>(Resource.Id.webView);
			WebView.SetWebViewClient(new DorrerioWebClient(ProgressBar, ViewModel, this));
			WebView.ScrollBarStyle = ScrollbarStyles.InsideOverlay;

			// Settings
			WebView.Settings.JavaScriptEnabled = true;
			WebView.Settings.LoadWithOverviewMode = true;
			WebView.Settings.UseWideViewPort = true;

			WebView.LoadUrl(ViewModel.Url);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			if (ViewModel.ShowScanNavigation)
			{
				// Ids 1 and 2 passed here are the ones matched in OnMenuItemClick.
				this.AddMenuItem(menu, this, "", "scan", Color.ParseColor(Colors.C13), 1);
			}

			if (ViewModel.ShowHomeNavigation)
			{
				this.AddMenuItem(menu, this, "", "Home", Color.ParseColor(Colors.C13), 2);
			}

			return base.OnCreateOptionsMenu(menu);
		}

		public bool OnMenuItemClick(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case 1:
					ViewModel.NavigateScanSelected.Execute();
					return true;
				case 2:
					ViewModel.NavigateHomeSelected.Execute();
					return true;
			}
			// Any other id is still reported as handled.
			return true;
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// The Back key is acted on only for the key-down action.
			if (e.Action == KeyEventActions.Down && keyCode == Keycode.Back)
			{
				NavigateBack();
				return true;
			}
			return base.OnKeyDown(keyCode, e);
		}

		void NavigateBack()
		{
			// For example, after following two links, the first two presses go back through
			// history and the third closes the screen.
			if (WebView.CanGoBack())
			{
				WebView.GoBack();
			}
			else
			{
				ViewModel.Close();
			}
		}
	}
}
