/*
 * Covers first and later starts: bundled data with no server, the server's newer data once a
 * Backend runs, onboarding consent, and texts that follow the device language. A second Phone
 * started on the first one's DataDirectory acts as a restart of the same install. PublishEnglish
 * edits the Backend's config files so it serves a newer English text file before a start reads it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using MelvaDex.Run;
using MelvaDex.Tests.Core;
using Xunit;

namespace MelvaDex.Tests.Droid
{
    public class StartTests
    {
        [Fact]
        public void FirstStartSyncsBundledThenServerDataAndASecondStartGoesStraightToMain()
        {
            // Without a server the bundled data is there from the first start.
            Assert.Contains("startTourButton: [Start tour]", Phone.Start(new PhoneOptions { Server = "http://127.0.0.1:1" }).Screen());

            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            // The server's version of the tile text, newer than the bundled "Scan product".
            Assert.Contains("[0] Scan a product", phone.Screen());

            var again = Phone.Start(new PhoneOptions { DataDirectory = phone.DataDirectory, Server = backend.Url });
            // The second start reuses the stored data and skips onboarding.
            Assert.StartsWith("activity MainActivity", again.Screen());
        }

        [Fact]
        public void OnboardingContinuesOnlyAfterEachConsentIsAccepted()
        {
            var phone = Phone.Start(new PhoneOptions { Server = "http://127.0.0.1:1" });
            Assert.StartsWith("activity WelcomeActivity", phone.Screen());
            phone.Execute("tap startTourButton");
            // The tour's first page appears after a transition, so the test waits for it.
            Assert.Contains("first_page_title_tv: What you can do", phone.WaitFor("viewpager: page 1 of 3"));

            var consent = phone.Execute("tap continue_intro_btn");
            Assert.Contains("titleTv: Your data", consent);
            // The consent page keeps Continue disabled until its checkbox is ticked.
            Assert.Contains("continue_intro_btn: [Continue] (disabled)", consent);
            Assert.Contains("viewpager: page 2 of 3", phone.Execute("tap continue_intro_btn"));
            // Swiping the pager to page 3 does not get past the unaccepted consent either.
            Assert.Contains("viewpager: page 2 of 3", phone.Execute("page viewpager 3"));

            phone.Execute("tap agreementCheckBox");
            var attention = phone.Execute("tap continue_intro_btn");
            Assert.Contains("titleTv: Please note", attention);
            // The next page has its own unticked checkbox, and "Let's go" stays disabled until it
            // is ticked.
            Assert.Contains("continue_intro_btn: [Let's go] (disabled)", attention);

            phone.Execute("tap agreementCheckBox");
            Assert.StartsWith("activity MainActivity", phone.Execute("tap continue_intro_btn"));
        }

        [Fact]
        public void NewerServerTextsAreSyncedAndTextsFollowTheDeviceLanguage()
        {
            using var backend = new Backend();
            var phone = Phones.AtMain(backend.Url);
            // The edit lands after the first start, so the phone only sees it on its next start.
            PublishEnglish(backend, texts => texts.Single(t => (string)t["id"] == "tile_scan")["text"] = "Scan it");

            var again = Phone.Start(new PhoneOptions { DataDirectory = phone.DataDirectory, Server = backend.Url });
            Assert.Contains("[0] Scan it", again.Screen());

            // The phone's language is changed in its settings while the app is away.
            var german = again.Execute("locale de-DE");
            Assert.Contains("activity MainActivity \"Startseite\"", german);
            // Both the activity title and the tile text switch to the German file.
            Assert.Contains("[0] Produkt scannen", german);
        }

        [Fact]
        public void ATextKeyMissingFromTheLanguageFileShowsTheErrorDialog()
        {
            using var backend = new Backend();
            PublishEnglish(backend, texts => texts.Remove(texts.Single(t => (string)t["id"] == "tile_scan")));

            var screen = Phones.AtMain(backend.Url).Screen();
            // A missing key is shown as the key in brackets, and the dialog names that key.
            Assert.Contains("[0] [tile_scan]", screen);
            Assert.Contains("dialog \"Config-File Error\"", screen);
            Assert.Contains("does not contain ResourceId [tile_scan]", screen);
        }

        /// <summary>The server publishes a newer English text file (version 3), edited as given.</summary>
        private static void PublishEnglish(Backend backend, Action<JsonArray> edit)
        {
            var config = Path.Combine(backend.DataDirectory, "config");
            // The version is raised at all three levels: the languages entry of the index, the en
            // entry of the language list, and the file itself.
            Edit(Path.Combine(config, "index.json"), json => json["index"].AsArray().Single(i => (string)i["id"] == "languages")["version"] = 3);
            Edit(Path.Combine(config, "languages.json"), json => json["languages"].AsArray().Single(l => (string)l["id"] == "en")["version"] = 3);
            Edit(Path.Combine(config, "language-en.json"), json =>
            {
                json["version"] = 3;
                edit(json["resources"].AsArray());
            });
        }

        private static void Edit(string file, Action<JsonNode> edit)
        {
            var json = JsonNode.Parse(File.ReadAllText(file));
            edit(json);
            // The file is written back as compact JSON; only the edited values change.
            File.WriteAllText(file, json.ToJsonString());
        }
    }
}
