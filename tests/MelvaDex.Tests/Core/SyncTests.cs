/*
 * Drives the shared core through CoreApp against a local Backend, edits the config files it serves
 * from DataDirectory between syncs, and checks what the services read afterwards. In each test,
 * Launch and then Next<WelcomeViewModel> run the first start, so synced data is in place before
 * any service is asked.
 */
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Home;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.Services.Sync;
using MelvaDex.Core.Services.UnitConverter;
using MelvaDex.Core.ViewModels.Start;
using Xunit;

namespace MelvaDex.Tests.Core
{
    public class SyncTests
    {
        [Fact]
        public void FirstRunTakesTheNewerServerDataAndKeepsItWhenTheServerIsDown()
        {
            using var backend = new Backend();
            var app = new CoreApp(baseUrl: backend.Url);
            app.Launch();
            app.Next<WelcomeViewModel>();

            Assert.Equal("Scan a product", app.Resolve<IResourceService>().GetText("tile_scan"));
            Assert.Contains(app.Resolve<ICountryService>().Read(), country => country.Id == "AT");
            Assert.NotEqual(0, app.Resolve<IUnitConverterService>().ReadUnitValue("length", "decimeter"));

            backend.Dispose();
            // Catch turns a failing sync into an empty sequence, and DefaultIfEmpty gives Wait one
            // element, because Wait throws on an empty observable. This sync may fail against the
            // stopped server without failing the test, so only the kept data is checked.
            app.Resolve<ISyncService>().SyncAll().Catch(Observable.Empty<System.Reactive.Unit>()).DefaultIfEmpty().Wait();
            Assert.Equal("Scan a product", app.Resolve<IResourceService>().GetText("tile_scan"));
            Assert.Empty(app.Dialogs);
        }

        [Fact]
        public void ANewerVersionWhoseDataFailedToComeIsLoadedOnTheNextSync()
        {
            using var backend = new Backend();
            var app = new CoreApp(baseUrl: backend.Url);
            app.Launch();
            app.Next<WelcomeViewModel>();
            // Version 3 of the countries and of Great Britain's resource, which is not there yet.
            var config = Path.Combine(backend.DataDirectory, "config");
            // Raises the announced version from 2 to 3. The pattern finds the quoted id, a comma,
            // an optional "name" field and "version": followed by 2, and rewrites the match as
            // group 1 followed by 3. The braces in "${1}3" are needed because "$13" would name
            // group 13.
            foreach (var (file, id) in new[] { ("index.json", "countries"), ("countries.json", "GB") })
                File.WriteAllText(Path.Combine(config, file), Regex.Replace(File.ReadAllText(Path.Combine(config, file)), $@"(""{id}"",\s*(""name"": ""[^""]*"",\s*)?""version"": )2", "${1}3"));
            var resource = Path.Combine(config, "country-GB.json");
            var json = File.ReadAllText(resource);
            File.Delete(resource);
            var sync = app.Resolve<ISyncService>();

            // The index now announces version 3, but country-GB.json is gone, so this sync cannot
            // complete; its failure is swallowed as above.
            sync.SyncAll().Catch(Observable.Empty<System.Reactive.Unit>()).DefaultIfEmpty().Wait();
            // The resource returns as version 3 with icon_scan renamed to icon_tools, so the final
            // assertion can only pass if this version was loaded.
            File.WriteAllText(resource, json.Replace("\"version\": 2", "\"version\": 3").Replace("\"icon_scan\"", "\"icon_tools\""));
            // There is no Catch here: the second sync has to succeed, and any error fails the
            // test.
            sync.SyncAll().DefaultIfEmpty().Wait();
            Assert.Equal("icon_tools", app.Resolve<IHomeService>().Read("b36b1ed4-53ec-4d87-84fb-1efdbdb4e4c5").MediaId);
        }

        [Fact]
        public void RestCallsReturnWhatTheServerComputed()
        {
            using var backend = new Backend();
            var app = new CoreApp(baseUrl: backend.Url);
            var rest = app.Resolve<IRestService>();
            app.Resolve<IPreferencesService>().SetSelectedCountryPref("GB");
            app.Resolve<IPreferencesService>().SetSelectedLanguagePref("en");

            var detection = rest.PostDetection(new DetectionRequestDTO { UniqueId = "req-1", ClientId = "c", Language = "en", Country = "GB", Data = "AAEC" }).Wait();
            Assert.Equal("req-1", detection.RequestId);
            Assert.NotEmpty(detection.Results);
            Assert.True(detection.Results.All(result => result.Propability > 0 && result.Propability <= 1));

            Assert.EndsWith("/web/product/mdx-100.html", rest.GetDeeplinkEan("4006381100106").Wait());
            // An EAN the server has no product for gives null rather than an error.
            Assert.Null(rest.GetDeeplinkEan("0000000000000").Wait());
            Assert.Equal(backend.Url + "/web/product/mdx-100.html", rest.GetFullUrl(backend.Url + "/redirect/MDX-100").Wait());

            var instructions = rest.GetInstructions("Aria* ").Wait().Instructions;
            Assert.NotEmpty(instructions);
            Assert.All(instructions, instruction => Assert.Equal("Aria", instruction.System));
        }
    }
}
