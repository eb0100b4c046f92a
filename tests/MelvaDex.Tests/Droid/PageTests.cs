/*
 * Checks the web page, favorites, configurator and instruction screens by driving a Phone from
 * home and, where the text dump is not enough, by reading Android views found by id. The favorite
 * state is read from the tint of favoriteView and compared with the two ARGB values below.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Run;
using MelvaDex.Tests.Core;
using Xamarin.Essentials;
using Xunit;

namespace MelvaDex.Tests.Droid
{
    /// <summary>Jobs 6 to 9: the web page, favorites, configurators and instructions.</summary>
    public class PageTests
    {
        /// <summary>
        /// unchecked is needed because these ARGB literals exceed int.MaxValue; the cast keeps the
        /// bit pattern, which is how Android reports a colour as an int.
        /// </summary>
        private static readonly int Marked = unchecked((int)0xFFF2B705);
        private static readonly int Unmarked = unchecked((int)0xFFFFFFFF);

        /// <summary>
        /// Reads the default colour of the button's tint list, which changes when the page is
        /// marked or unmarked.
        /// </summary>
        private static int FavoriteTint(Phone phone) => ((ImageButton)phone.Find("favoriteView")).ImageTintList.DefaultColor;

        [Fact]
        public void AWebPageShowsItsUrlAndTitleTogglesItsFavoriteAndItsScanButtonLeadsToTheScan()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            // Tile 0 shows the scan tutorial first; three continues pass its pages to the scan,
            // and the toggle then opens the QR scan.
            phone.Execute("tap rv 0");
            for (int page = 0; page < 3; page++)
                phone.Execute("tap button_continue");
            phone.Execute("tap toggle_qr_button");
            // ScanTests.QrImage writes a PNG of the code and returns its path for the qr command.
            phone.Execute("qr " + ScanTests.QrImage("MDX-100"));

            // The title is the page's own <title>, read from the server.
            var screen = phone.WaitFor("activity DorrerioWebActivity \"Aria kitchen mixer MDX-100\"");
            Assert.Contains($"webView: {backend.Url}/web/product/mdx-100.html", screen);
            Assert.Contains("menu: scan | Home", screen);
            Assert.Equal(Unmarked, FavoriteTint(phone));
            phone.Execute("tap favoriteView");
            Assert.Equal(Marked, FavoriteTint(phone));
            phone.Execute("tap favoriteView");
            Assert.Equal(Unmarked, FavoriteTint(phone));

            // The scan was opened once before on the way here, yet only one ScanActivity may be
            // alive after choosing the menu item.
            Assert.StartsWith("activity ScanActivity", phone.Execute("menu scan"));
            Assert.Single(AndroidHost.Activities.OfType<MelvaDex.Droid.Views.Scan.ScanActivity>());
        }

        [Fact]
        public void FavoritesListTheMarkedPagesOpenThemAndASwipeDeletesOne()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            Assert.Contains("empty_view_text: No favorites yet", phone.Execute("tap rv 3"));
            phone.Execute("back");
            phone.Execute("tap rv 2");
            phone.Execute("tap recyclerView 0");
            // Both planners are marked from their own web pages, reached through the configurator
            // list on home tile 2.
            phone.WaitFor("\"Kitchen planner\"");
            phone.Execute("tap favoriteView");
            phone.Execute("up");
            phone.Execute("tap recyclerView 1");
            phone.WaitFor("\"Bathroom planner\"");
            phone.Execute("tap favoriteView");
            phone.Execute("menu Home");

            var screen = phone.Execute("tap rv 3");
            // Favorites are listed in the order they were marked, each row with its Delete action.
            Assert.Contains("recyclerView: list of 2\n  [0] Delete | Kitchen planner\n  [1] Delete | Bathroom planner\n", screen);
            screen = phone.Execute("tap recyclerView 1");
            Assert.Contains($"webView: {backend.Url}/web/configurator/bathroom.html", screen);
            Assert.Equal(Marked, FavoriteTint(phone));
            phone.Execute("back");

            // Swiping row 0 deletes Kitchen planner; reopening the list from home shows that the
            // deletion was stored.
            Assert.Contains("recyclerView: list of 1\n  [0] Delete | Bathroom planner\n", phone.Execute("swipe recyclerView 0"));
            phone.Execute("back");
            Assert.Contains("recyclerView: list of 1\n  [0] Delete | Bathroom planner\n", phone.Execute("tap rv 3"));
        }

        [Fact]
        public void TheConfiguratorsListTheCountrysPlannersAndOpenTheirPages()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            var screen = phone.Execute("tap rv 2");
            Assert.Contains("activity ConfiguratorActivity \"Configurators\"", screen);
            Assert.Contains("recyclerView: list of 2\n  [0] Kitchen planner\n  [1] Bathroom planner\n", screen);

            phone.Execute("tap recyclerView 1");
            screen = phone.WaitFor("activity DorrerioWebActivity \"Bathroom planner\"");
            Assert.Contains($"webView: {backend.Url}/web/configurator/bathroom.html", screen);
            Assert.Contains("menu: Home\n", screen);
            Assert.StartsWith("activity MainActivity", phone.Execute("menu Home"));
        }

        [Fact]
        public void InstructionsAreSearchedInTheCatalogAndAResultOpensInAnotherApp()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            var screen = phone.Execute("tap rv 4");
            Assert.Contains("etSearch: \"\" (hint: Search by model or name)", screen);
            Assert.Contains("tvInstructionDesc: No instructions found", screen);
            // The list's rows change on the UI thread only.
            var onUiThread = new System.Collections.Concurrent.ConcurrentBag<bool>();
            ((INotifyCollectionChanged)((BaseRecyclerView)phone.Find("rvInstructions")).ItemsSource).CollectionChanged += (sender, args) => onUiThread.Add(MainThread.IsMainThread);

            // From here, each change of the list's items records whether it ran on the main
            // thread; a ConcurrentBag holds the records because the handler may run on any thread.
            phone.Execute("type etSearch aria");
            // Typing refilters the list in the background, so the test waits for the expected
            // rows.
            phone.WaitFor("rvInstructions: list of 2\n  [0] Aria kitchen mixer installation | Aria\n  [1] Aria cartridge replacement | Aria\n");
            phone.Execute("type etSearch aria cart");
            phone.WaitFor("rvInstructions: list of 1\n  [0] Aria cartridge replacement | Aria\n");

            screen = phone.Execute("tap rvInstructions 0");
            Assert.StartsWith("activity InstructionsActivity", screen);
            // The row's URL is handed to another app with ActionView while the instructions screen
            // stays in front.
            Assert.EndsWith($"opened in another app: {Intent.ActionView} {backend.Url}/web/instructions/aria-cartridge.html\n", screen);

            phone.Execute("type etSearch zzz");
            phone.WaitFor("tvInstructionDesc: No instructions found");
            Assert.NotEmpty(onUiThread);
            // At least one change has to have been seen, and none may have run off the main
            // thread.
            Assert.DoesNotContain(false, onUiThread);
        }
    }
}
