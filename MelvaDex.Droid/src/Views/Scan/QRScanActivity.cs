/*
 * Runs a camera QR scanner that hands results to the view model while the activity is in the
 * foreground. OnCreate wires a torch button, binds a no-network text and the main layout's
 * visibility to the view model's connectivity flags, and adds a ZXing surface view to its
 * container. OnResume starts scanning with the view model's OnResult callback and scanning
 * options, and OnPause stops it, so scanning only runs between those two calls. A toolbar menu
 * item forwards taps to ToggleScanCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MelvaDex.Core.ViewModels.Scan;
using MelvaDex.Droid.Extensions;
using ZXing.Mobile;
using MelvaDex.Core.Resources;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Views.Base;
using Color = Android.Graphics.Color;

namespace MelvaDex.Droid.Views.Scan
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class QRScanActivity : BaseToolbarActivity<QRScanViewModel>, IMenuItemOnMenuItemClickListener
    {
        protected override int LayoutId => Resource.Layout.activity_scan;

        /// <summary>
        /// Set by CreateQRScanner and read by the torch handler, OnResume and OnPause.
        /// </summary>
        private ZXingSurfaceView scanner;
        private ImageButton flashIb;
        private FrameLayout scannerContainer;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            scannerContainer = FindViewById<FrameLayout>(Resource.Id.scanner_container);
            flashIb = FindViewById<ImageButton>(Resource.Id.scanner_flash);
            // The lambda reads the field at click time, so it toggles whichever scanner view is
            // current.
            flashIb.Click += (sender, e) => scanner.ToggleTorch();

            var noNetworkTv = FindViewById<TextView>(Resource.Id.scanner_no_network_tv);
            var mainLayout = FindViewById<LinearLayout>(Resource.Id.scanner_main_layout);

            var set = this.CreateBindingSet<QRScanActivity, QRScanViewModel>();
            set.Bind(noNetworkTv).To(vm => vm.NoInternetAccess);
            // The converter turns InternetAccess into a visibility, so the scanner area shows only
            // while the view model reports a connection.
            set.Bind(mainLayout).For(v => v.Visibility).To(vm => vm.InternetAccess).WithConversion<BoolToVisibilityValueConverter>();
            set.Apply();

            // Built here so OnResume, which follows OnCreate, finds a scanner ready to start.
            CreateQRScanner();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (scanner == null)
            {
                CreateQRScanner();
            }
            // Scanning restarts on every resume because OnPause stops it; the scanner is rebuilt
            // here only if it is missing.
            scanner.StartScanning(ViewModel.OnResult, ViewModel.ScanningOptions);
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The null-conditional call makes a pause before any scanner exists do nothing.
            scanner?.StopScanning();
        }

        /// <summary>
        /// Each call adds one more surface view to the container, using the same options that
        /// StartScanning later receives.
        /// </summary>
        private void CreateQRScanner()
        {
            scanner = new ZXingSurfaceView(this, ViewModel.ScanningOptions);
            scannerContainer.AddView(scanner);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The activity is passed in as the listener, so a tap on this item reaches
            // OnMenuItemClick below.
            this.AddMenuItem(menu, this, "", "scan", Color.ParseColor(Colors.C13), 1);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Any item triggers the toggle; returning true marks the tap as handled.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            ViewModel.ToggleScanCommand.Execute(null);
            return true;
        }
    }
}
