/*
 * Exercises core view models without Android: a CoreApp wired to a local Backend is navigated, and
 * Next<T> takes the view model that navigation opened. The results of a detection feed the
 * feedback call, whose record is read back from backend.Feedback.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Services.Favorite;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Scan;
using MelvaDex.Core.ViewModels.Start;
using MvvmCross.Navigation;
using Xunit;

namespace MelvaDex.Tests.Core
{
    public class ViewModelRuleTests
    {
        [Fact]
        public void DetectedPhotoShowsItsResultsAndFeedbackNamesThem()
        {
            using var backend = new Backend();
            var app = new CoreApp(baseUrl: backend.Url);
            app.Launch();
            app.Next<WelcomeViewModel>();
            app.Resolve<IMvxNavigationService>().Navigate<ScanViewModel>();
            var scan = app.Next<ScanViewModel>();

            scan.ProcessPhoto(new byte[] { 1, 2, 3 }).Wait();
            var result = app.Next<ScanResultViewModel>();
            Assert.NotEmpty(result.ScanResults);
            // Processing the photo leaves a client id stored in the preferences.
            Assert.NotNull(app.Resolve<IPreferencesService>().GetClientId());

            result.MatchFoundCommand.Execute(null);
            var feedback = Assert.Single(backend.Feedback);
            Assert.Equal("1", feedback.Status);
            Assert.False(string.IsNullOrEmpty(feedback.RequestId));
            Assert.False(string.IsNullOrEmpty(feedback.ResultId));
            // The model number of every shown result has to appear in the one feedback body sent.
            Assert.All(result.ScanResults, item => Assert.Contains(item.ModelNr, feedback.Body));

            // Feedback that does not reach the backend is not reported as sent.
            backend.Dispose();
            // ToEnumerable waits for the sequence to end, so an error would throw and fail here;
            // the send has to complete with no element.
            Assert.Empty(app.Resolve<IRestService>().SendFeedback(feedback.RequestId, feedback.ResultId, new[] { "MDX-310" }, 1).ToEnumerable());
        }

        [Fact]
        public void FavoriteButtonTogglesTheStoredFavorite()
        {
            using var backend = new Backend();
            var app = new CoreApp(baseUrl: backend.Url);
            var url = backend.Url + "/web/faq.html";
            app.Resolve<IMvxNavigationService>().Navigate<DorrerioWebViewModel, WebViewParameter>(new WebViewParameter { Url = url });
            var page = app.Next<DorrerioWebViewModel>();
            var favorites = app.Resolve<IFavoriteService>();

            page.FavoriteButtonCommand.Execute(null);
            Assert.True(page.Favorite);
            // The page's URL is the key the favorite is stored under, so the page's flag and the
            // service agree after each tap.
            Assert.True(favorites.IsFavorite(url));

            page.FavoriteButtonCommand.Execute(null);
            Assert.False(page.Favorite);
            Assert.False(favorites.IsFavorite(url));
        }
    }
}
