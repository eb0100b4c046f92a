/*
 * Two xUnit tests drive a CoreApp. One launches it through the loading and welcome view models,
 * then checks a resource text and a meter-to-inch conversion, and checks that no dialog was
 * raised. The other saves a note and reads it back after Restart.
 */
using System.Globalization;
using MelvaDex.Core.Models;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Note;
using MelvaDex.Core.Services.UnitConverter;
using MelvaDex.Core.ViewModels.Start;
using MelvaDex.Core.ViewModels.Tools.UnitConverter;
using Xunit;

namespace MelvaDex.Tests.Core
{
    public class AppStartTests
    {
        [Fact]
        public void FirstRunSyncsBundledDataThenShowsWelcome()
        {
            var app = new CoreApp();
            app.Launch();

            app.Next<LoadingViewModel>();
            app.Next<WelcomeViewModel>();

            Assert.Equal("Settings", app.Resolve<IResourceService>().GetText("settings"));
            var units = app.Resolve<IUnitConverterService>();
            var inches = UnitConverter.Convert(1, "length", units.ReadUnitValue("length", "meter"), units.ReadUnitValue("length", "inch"));
            // One meter is about 39.37 inches. The converter returns a string, which is parsed
            // with the current culture and compared to two decimal places.
            Assert.Equal(39.37, double.Parse(inches, CultureInfo.CurrentCulture), 2);
            Assert.Empty(app.Dialogs);
        }

        [Fact]
        public void NoteIsReadBackAfterTheStoreIsOpenedAnew()
        {
            var app = new CoreApp();
            var notes = app.Resolve<INoteService>();
            var note = new NoteModel { Id = "n1", Title = "Shopping", Content = "milk" };
            notes.Create(note);

            var read = app.Restart().Resolve<INoteService>().Read("n1");

            // A different instance with the same fields shows that the note was read back from the
            // store, not handed back as the object that was created.
            Assert.NotSame(note, read);
            Assert.Equal("Shopping", read.Title);
            Assert.Equal("milk", read.Content);
        }
    }
}
