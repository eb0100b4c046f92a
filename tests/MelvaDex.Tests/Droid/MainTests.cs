/*
 * Drives the Android app through Phone, whose Screen and Execute return a text dump of the current
 * activity and its views, with lists written as "list of n" and indexed rows. Phones.AtMain starts
 * a phone already past onboarding on the home screen. Commands such as "up", "back" and "tap id
 * index" act as a user would, and each returns the screen that follows. WaitFor is used where the
 * screen changes in the background.
 */
using MelvaDex.Tests.Core;
using Xunit;

namespace MelvaDex.Tests.Droid
{
    /// <summary>Jobs 3 to 5: the main screen with its drawer and tiles, the settings, the legal list and the FAQ.</summary>
    public class MainTests
    {
        [Fact]
        public void TheDrawerListsItsEntriesWithVersionAndBuildAndEachHomeTileOpensItsScreen()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            var screen = phone.Screen();
            // The home tiles are the rv list; the drawer's menu_recycler is absent from the dump
            // until the drawer is opened.
            Assert.Contains("rv: list of 5\n  [0] Scan a product\n  [1] Tools\n  [2] Configurator\n  [3] Favorites\n  [4] Instructions\n", screen);
            Assert.DoesNotContain("menu_recycler", screen);

            // "up" opens the drawer, which also shows the app's version and build number.
            Assert.Contains("menu_recycler: list of 4\n  [0] Home\n  [1] Settings\n  [2] FAQ & help\n  [3] Legal\ntv_VersionNumber: 1.0\ntv_BuildNumber: 1\n",
                phone.Execute("up"));
            // Back closes the open drawer first; a chosen entry closes it too.
            Assert.StartsWith("activity MainActivity \"Home\"", phone.Execute("back"));
            Assert.DoesNotContain("menu_recycler", phone.Screen());
            phone.Execute("up");
            screen = phone.Execute("tap menu_recycler 1");
            Assert.Contains("fragment SettingsFragment", screen);
            Assert.DoesNotContain("menu_recycler", screen);
            phone.Execute("up");
            Assert.Contains("fragment HomeFragment", phone.Execute("tap menu_recycler 0"));

            // The scan tile leads to its tutorial until the tutorial has been seen.
            var opened = new[] { "TutorialPagerActivity", "ToolsActivity", "ConfiguratorActivity", "FavoritesActivity", "InstructionsActivity" };
            // Each tile index opens the activity at the same index of opened, and back returns to
            // home before the next tap.
            for (int tile = 0; tile < opened.Length; tile++)
            {
                Assert.StartsWith("activity " + opened[tile], phone.Execute("tap rv " + tile));
                Assert.StartsWith("activity MainActivity \"Home\"", phone.Execute("back"));
            }
        }

        [Fact]
        public void SettingsTakeAChosenCountryAndLanguageOrFollowTheDeviceAndTheTextsReload()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            phone.Execute("up");
            var screen = phone.Execute("tap menu_recycler 1");
            // Following the device is the default: the switch is checked, and choosing a country
            // is disabled.
            Assert.Contains("llSelectCountry: (tap) (disabled)", screen);
            Assert.Contains("tvCountry: United Kingdom", screen);
            Assert.Contains("switchOnlySettingsUse: [x]", screen);

            // Unchecking the switch enables the country choice, so its dump line then ends right
            // after "(tap)".
            Assert.Contains("llSelectCountry: (tap)\n", phone.Execute("tap switchOnlySettingsUse"));
            Assert.Contains("recyclerView: list of 3\n  [0] United Kingdom\n  [1] Deutschland\n  [2] Österreich\n", phone.Execute("tap llSelectCountry"));
            Assert.Contains("tvCountry: Deutschland", phone.Execute("tap recyclerView 1"));
            Assert.Contains("recyclerView: list of 2\n  [0] English\n  [1] Deutsch\n", phone.Execute("tap llSelectLanguage"));
            screen = phone.Execute("tap recyclerView 1");
            // Choosing Deutsch reloads the texts at once, both in this fragment and in the drawer.
            Assert.Contains("tvShared: Land und Sprache", screen);
            Assert.Contains("tvLanguage: Deutsch", screen);
            Assert.Contains("[0] Startseite\n  [1] Einstellungen\n", phone.Execute("up"));
            // Closes the drawer opened by "up" above.
            phone.Execute("back");

            // Following the device again takes its country and language (applied in the background).
            phone.Execute("tap switchOnlySettingsUse");
            screen = phone.WaitFor("tvShared: Country and language");
            Assert.Contains("tvCountry: United Kingdom", screen);
            Assert.Contains("tvLanguage: English", screen);

            // A device locale the app does not offer cannot be followed.
            screen = phone.Execute("locale fr-FR");
            // The switch is both unchecked and disabled, and the country choice is open again.
            Assert.Contains("switchOnlySettingsUse: [ ]  (disabled)", screen);
            Assert.Contains("llSelectCountry: (tap)\n", screen);
        }

        [Fact]
        public void TheFaqAndEachLegalEntryOpenTheirWebPages()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            phone.Execute("up");
            phone.Execute("tap menu_recycler 2");
            // The FAQ is a web view that loads after the fragment opens, so the test waits before
            // reading its URL.
            Assert.Contains($"webview_faq: {backend.Url}/web/faq.html", phone.WaitFor("fragment FAQFragment \"FAQ & help\""));

            phone.Execute("up");
            Assert.Contains("rv: list of 3\n  [0] Data protection\n  [1] Terms of use\n  [2] Legal notice\n", phone.Execute("tap menu_recycler 3"));
            // Item1 is the page's file name and Item2 the title the web activity shows; for the
            // third entry that title differs from the list label "Legal notice".
            var pages = new[] { ("data_protection", "Data protection"), ("terms_of_use", "Terms of use"), ("imprint", "Imprint") };
            for (int entry = 0; entry < pages.Length; entry++)
            {
                phone.Execute("tap rv " + entry);
                var screen = phone.WaitFor($"activity DorrerioBaseWebActivity \"{pages[entry].Item2}\"");
                Assert.Contains($"webView: {backend.Url}/web/{pages[entry].Item1}.html\nmenu: Home\n", screen);
                // Up leaves the web page and returns to the Legal list inside the main activity.
                Assert.StartsWith("activity MainActivity \"Legal\"", phone.Execute("up"));
            }
        }
    }
}
