/*
 * Covers the scan tutorial, product detection with feedback and favorites, and the QR scan, by
 * giving the phone images written to temporary files. Photo and QrImage draw with SkiaSharp, using
 * ZXing for the code, and Save gives each image a unique file whose path the "photo" and "qr"
 * commands take. QrImage is internal because PageTests uses it too.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Android.Graphics.Drawables;
using Android.Widget;
using FFImageLoading.Cross;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Run;
using MelvaDex.Tests.Core;
using MvvmCross.DroidX.RecyclerView;
using SkiaSharp;
using Xamarin.Essentials;
using Xunit;
using Resource = MelvaDex.Droid.Resource;

namespace MelvaDex.Tests.Droid
{
    /// <summary>Jobs 11 and 12: the scan tutorial, product scan with detection and feedback, and QR scan.</summary>
    public class ScanTests
    {
        /// <summary>Main → the scan tile → the tutorial's three pages (shown on the first scan) → the product scan.</summary>
        private static string ThroughTutorial(Phone phone)
        {
            // Tile 0 opens the tutorial only while it has not been seen, which holds on each fresh
            // phone here.
            Assert.Contains("tv_title: Before you scan", phone.Execute("tap rv 0"));
            phone.Execute("tap button_continue");
            Assert.Contains("viewpager: page 3 of 3", phone.Execute("tap button_continue"));
            // The third continue leaves the tutorial, so the returned screen is the product scan.
            return phone.Execute("tap button_continue");
        }

        [Fact]
        public void AProductPhotoIsDetectedRatedAndItsProductMarkedAsFavorite()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            Assert.StartsWith("activity ScanActivity", ThroughTutorial(phone));
            phone.Execute("photo " + Photo(300, 400));
            phone.Execute("tap capture_button");

            // Three products, each with its probability and legend icons; the photo itself is shown.
            var screen = phone.WaitFor("activity ScanResultActivity");
            // The third row has to show two text fields and a whole percentage, separated by bars.
            Assert.Matches(@"\[2\] [^|\n]+ \| [^|\n]+ \| \d+%", screen);
            var rows = ((MvxRecyclerView)phone.Find("scan_result_recyclerview")).Rows;
            // Every legend icon in every result row has to point to an image file that exists on
            // disk.
            Assert.All(rows, row => Assert.All(((BaseRecyclerView)row.ItemView.FindViewById(Resource.Id.icons)).MvxRecyclerView.Rows,
                icon => Assert.True(File.Exists(((MvxCachedImageView)icon.ItemView.FindViewById(Resource.Id.viewCellImage)).ImagePath))));
            Assert.Contains(rows, row => ((BaseRecyclerView)row.ItemView.FindViewById(Resource.Id.icons)).MvxRecyclerView.Rows.Count > 0);
            // The result image is the captured photo, at its own width of 300 pixels.
            Assert.Equal(300, ((BitmapDrawable)((ImageView)phone.Find("scan_result_iv")).Drawable).Bitmap.Width);
            Assert.Contains("[0] Manual available", phone.Execute("tap scan_result_legend_layout"));
            phone.Execute("back");

            // Confirming a match sends exactly one feedback, with status "1".
            phone.Execute("tap scan_result_match_layout");
            Assert.Equal("1", Assert.Single(backend.Feedback).Status);

            var product = rows[0].ItemView.FindViewById<TextView>(Resource.Id.title).Text;
            // The detail title starts with the first row's product name, followed by " MDX-".
            Assert.StartsWith($"activity ProductDetailActivity \"{product} MDX-", phone.Execute("tap scan_result_recyclerview 0"));
            phone.Execute("tap fab_favorite");
            phone.Execute("menu Home");
            Assert.Contains($"[0] Delete | {product}", phone.Execute("tap rv 3"));
        }

        [Fact]
        public void WhenDetectionAnswersNothingWithinTheSeriesANoticeIsShown()
        {
            // There is no using declaration here because the backend is disposed halfway, once the
            // phone is on the scan.
            var backend = new Backend();
            // A one-second series instead of the served ten.
            var controls = Path.Combine(backend.DataDirectory, "config", "control_elements.json");
            var json = File.ReadAllText(controls);
            // Guards the Replace: if the served value were different, the edit would silently
            // change nothing.
            Assert.Contains("\"value\": 10", json);
            File.WriteAllText(controls, json.Replace("\"value\": 10", "\"value\": 1"));
            var phone = Phones.AtMain(backend.Url);
            ThroughTutorial(phone);
            // With the backend stopped, detection gets no answer within the one-second series.
            backend.Dispose();

            phone.Execute("photo " + Photo(400, 300));
            phone.Execute("tap capture_button");
            // A longer wait of 5000 is given for the dialog that follows once the series runs out.
            var screen = phone.WaitFor("dialog \"No result\"", 5000);
            Assert.StartsWith("activity ScanActivity", screen);
            Assert.Contains("buttons: [OK]", screen);
        }

        [Fact]
        public void AQrCodeOfAnEanOpensTheProductPageWithoutNetworkANoticeShowsAndTheScansSwitch()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            ThroughTutorial(phone);
            Assert.StartsWith("activity QRScanActivity", phone.Execute("tap toggle_qr_button"));

            phone.Execute("qr " + QrImage("4006381100106"));
            Assert.Contains($"webView: {backend.Url}/web/product/mdx-100.html", phone.WaitFor("activity DorrerioWebActivity"));
            // Back from the product page returns to the QR scanner with its flash control.
            Assert.Contains("scanner_flash: (tap)", phone.Execute("back"));

            try
            {
                phone.Execute("network off");
                Assert.StartsWith("activity ScanActivity", phone.Execute("menu scan"));
                var offline = phone.Execute("tap toggle_qr_button");
                Assert.Contains("scanner_no_network_tv: No internet connection", offline);
                Assert.DoesNotContain("scanner_flash", offline);
            }
            finally
            {
                // NetworkAccess is static state shared by the process, so it is restored even when
                // an assertion fails; otherwise later tests would run offline.
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        /// <summary>A small JPEG the camera is pointed at.</summary>
        private static string Photo(int width, int height)
        {
            // Draws a centred circle whose radius is a quarter of the width: for a 300 by 400
            // photo, radius 75 at (150, 200).
            using var surface = SKSurface.Create(new SKImageInfo(width, height));
            surface.Canvas.Clear(SKColors.LightGray);
            surface.Canvas.DrawCircle(width / 2f, height / 2f, width / 4f, new SKPaint { Color = SKColors.SteelBlue });
            using var image = surface.Snapshot();
            return Save(image, SKEncodedImageFormat.Jpeg, ".jpg");
        }

        /// <summary>A PNG file of a QR code holding the text.</summary>
        internal static string QrImage(string text)
        {
            var pixels = new ZXing.BarcodeWriterPixelData
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new ZXing.Common.EncodingOptions { Width = 240, Height = 240, Margin = 2 }
            }.Write(text);
            // ZXing's pixel data holds four bytes per pixel in BGRA order, so a Bgra8888 bitmap of
            // the same size takes the bytes as they are.
            using var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888, SKAlphaType.Premul));
            // Copies Width × Height × 4 bytes straight into the bitmap's memory, which relies on
            // each bitmap row being exactly Width × 4 bytes long.
            Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
            using var image = SKImage.FromBitmap(bitmap);
            return Save(image, SKEncodedImageFormat.Png, ".png");
        }

        private static string Save(SKImage image, SKEncodedImageFormat format, string extension)
        {
            // The "N" GUID format gives 32 hex digits without dashes, so every image gets its own
            // file in the temp folder.
            var file = Path.Combine(Path.GetTempPath(), "melvadex-scan-" + Guid.NewGuid().ToString("N") + extension);
            // 90 is the encoder quality.
            using var data = image.Encode(format, 90);
            File.WriteAllBytes(file, data.ToArray());
            return file;
        }
    }
}
