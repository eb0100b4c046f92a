/*
 * Runs each tool from the tools list on a phone started with no reachable server, so everything
 * shown comes from bundled data. Phone commands feed the inputs: "tilt x y z" gives a sensor
 * reading, "type" fills a field, "dialog" picks a dialog button or entry, and "swipe" deletes a
 * row. Colours are read from the Android views and compared with ARGB values written as unchecked
 * ints.
 */
using Android.Widget;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Run;
using Xamarin.Essentials;
using Xunit;

namespace MelvaDex.Tests.Droid
{
    /// <summary>Job 10: the tools, each opened from the tools list as a user would.</summary>
    public class ToolTests
    {
        private const string NoServer = "http://127.0.0.1:1";
        private static readonly int C5 = unchecked((int)0xFF1B3A5C);
        /// <summary>
        /// Holds the same value as PageTests.Marked.
        /// </summary>
        private static readonly int C13 = unchecked((int)0xFFF2B705);

        /// <summary>
        /// Tile 1 of the home list opens the tools.
        /// </summary>
        private static Phone AtTools()
        {
            var phone = Phones.AtMain(NoServer);
            phone.Execute("tap rv 1");
            return phone;
        }

        [Fact]
        public void TheFlashlightTileTogglesTheTorchWithItsTitleAndColoursAndLeavingTurnsItOff()
        {
            var phone = AtTools();
            // The tile's title names the action the next tap takes: "on" while the torch is off,
            // and "off" once it is on.
            Assert.Contains("[0] Flashlight on", phone.Screen());
            Assert.Contains("[0] Flashlight off", phone.Execute("tap recyclerView 0"));
            Assert.True(Flashlight.IsOn);
            Assert.Equal(C5, ((TextView)phone.Find("viewCellTitle")).CurrentTextColor);

            Assert.Contains("[0] Flashlight on", phone.Execute("tap recyclerView 0"));
            Assert.False(Flashlight.IsOn);
            // The torch is left on before leaving, so the test can show that back turns it off.
            phone.Execute("tap recyclerView 0");
            phone.Execute("back");
            Assert.False(Flashlight.IsOn);
        }

        [Fact]
        public void TheSpiritLevelReadsLocksCalibratesAndFlipsBetweenUprightAndFlat()
        {
            var phone = AtTools();
            phone.Execute("tilt 0 1 0");
            Assert.StartsWith("activity SpiritLevelActivity", phone.Execute("tap recyclerView 1"));
            // 5.7 agrees with atan(0.1 / 1), about 5.71 degrees, rounded to one decimal.
            Assert.Contains("tv_degree: 5.7°", phone.Execute("tilt 0.1 1 0"));

            phone.Execute("tap iv_lock");
            Assert.Equal(MelvaDex.Droid.Resource.Drawable.@lock, ((ImageView)phone.Find("iv_lock")).ImageResourceId);
            // While the level is locked, a stronger tilt leaves the reading unchanged.
            Assert.Contains("tv_degree: 5.7°", phone.Execute("tilt 0.5 1 0"));
            // Calibration is refused while locked, and a dialog says so; OK closes it, and the
            // next tap releases the lock.
            Assert.Contains("dialog \"Level locked\"", phone.Execute("tap iv_calibration"));
            phone.Execute("dialog OK");
            phone.Execute("tap iv_lock");

            // Laid down (tipped a little) and held, the window of readings fills and the flat level takes over.
            var flat = phone.Execute("tilt 0.1 0 1");
            Assert.StartsWith("activity FlatSpiritLevelActivity", flat);
            // The flat level shows the same 0.1 tilt as -5.7 on its Y axis.
            Assert.Contains("degreeYTv: -5.7°", flat);
            phone.Execute("tap calibrateBtn");
            Assert.Equal(C13, ((ImageView)phone.Find("calibrateBtn")).ImageTintList.DefaultColor);
            // Calibrating at this tilt makes it the zero point, so the same reading now shows 0.0,
            // printed with a minus sign.
            Assert.Contains("degreeYTv: -0.0°", phone.Execute("tilt 0.1 0 1"));

            // Raised again, it turns back to the upright level.
            Assert.StartsWith("activity SpiritLevelActivity", phone.Execute("tilt 0 1 0"));
        }

        [Fact]
        public void TheCalculatorComputesRefusesToDivideByZeroAndStartsANewInputAfterAResult()
        {
            var phone = AtTools();
            phone.Execute("tap recyclerView 2");
            // Keys: 4 = "7", 11 = "-", 9 = "5", 19 = "=", 3 = "/", 17 = "0", 0 = "C".
            foreach (var key in new[] { 4, 11, 9 })
                phone.Execute("tap rv " + key);
            // 7 - 5 gives 2, and the result appears before "=" is pressed.
            Assert.Contains("resultTv: 2", phone.Screen());
            // "=" moves the result into the input.
            Assert.Contains("inputEt: \"2\"", phone.Execute("tap rv 19"));

            phone.Execute("tap rv 3");
            var message = phone.Resolve<IResourceService>().GetText("no_zero_dividing");
            // Dividing by zero shows the no_zero_dividing text in place of a result, and "=" then
            // leaves the input as typed.
            Assert.Contains("resultTv: " + message, phone.Execute("tap rv 17"));
            Assert.Contains("inputEt: \"2/0\"", phone.Execute("tap rv 19"));
            // C clears the input back to "0".
            Assert.Contains("inputEt: \"0\"", phone.Execute("tap rv 0"));

            // Keys: 12 = "1", 14 = "3". A result longer than a number may be typed still gives way.
            foreach (var key in new[] { 12, 3, 14 })
                phone.Execute("tap rv " + key);
            // 1 / 3 is shown with sixteen threes.
            Assert.Contains("inputEt: \"0.3333333333333333\"", phone.Execute("tap rv 19"));
            // After a result, a digit starts a new input instead of being appended.
            Assert.Contains("inputEt: \"5\"", phone.Execute("tap rv 9"));
        }

        [Fact]
        public void TheUnitConverterConvertsBetweenTheChosenUnits()
        {
            var phone = AtTools();
            phone.Execute("tap recyclerView 3");
            phone.Execute("tap categoryButton");
            phone.Execute("dialog Temperature");
            phone.Execute("tap sourceUnitButton");
            phone.Execute("dialog Degree Celsius (°C)");
            phone.Execute("tap targetUnitButton");
            var screen = phone.Execute("dialog Kelvin (K)");
            Assert.Contains("categoryButton: [Temperature]", screen);
            Assert.Contains("targetUnitButton: [Kelvin (K)]", screen);

            // Keys: 6 = "1", 11 = the separator, 4 = "5".
            foreach (var key in new[] { 6, 11, 4 })
                screen = phone.Execute("tap rvOperations " + key);
            Assert.Contains("inputTextView: 1.5", screen);
            // 1.5 °C plus 273.15 gives 274.65 K.
            Assert.Contains("resultTextView: 274.65", screen);
        }

        [Fact]
        public void NotesAreCreatedEditedRenamedAndSwipedAway()
        {
            var phone = AtTools();
            Assert.Contains("No notes yet", phone.Execute("tap recyclerView 4"));
            Assert.Contains("(hint: Title)", phone.Execute("tap fab"));
            // The title given in the dialog becomes the note activity's title.
            Assert.StartsWith("activity NoteActivity \"Shopping\"", phone.Execute("dialog Create Shopping"));
            phone.Execute("type et_notes Milk and eggs");
            // The checkmark saves the note and returns to the list, whose row shows the title and
            // the text.
            Assert.Contains("| Shopping | Milk and eggs |", phone.Execute("menu checkmark"));

            // The list left and opened again: the first visit's list, not collected yet, still hears the next save.
            phone.Execute("back");
            phone.Execute("tap recyclerView 4");
            phone.Execute("tap fab");
            phone.Execute("dialog Create Tiles");
            phone.Execute("type et_notes Silicone white");
            var list = phone.Execute("menu checkmark");
            Assert.Contains("rv: list of 2", list);
            Assert.Contains("| Tiles | Silicone white |", list);

            // Row 0 is the first note, Shopping, and its screen has a tappable toolbar.
            Assert.Contains("toolbar: (tap)", phone.Execute("tap rv 0"));
            // Tapping the toolbar opens the rename dialog, prefilled with the current title.
            Assert.Contains("edittext_dialog_et: \"Shopping\"", phone.Execute("tap toolbar"));
            Assert.StartsWith("activity NoteActivity \"Groceries\"", phone.Execute("dialog Rename Groceries"));
            Assert.Contains("| Groceries | Milk and eggs |", phone.Execute("back"));

            // The renamed note is row 0, so swiping it away leaves only Tiles, and a second swipe
            // empties the list.
            var left = phone.Execute("swipe rv 0");
            Assert.Contains("rv: list of 1", left);
            Assert.DoesNotContain("Groceries", left);
            Assert.Contains("No notes yet", phone.Execute("swipe rv 0"));
        }

        [Fact]
        public void ANoteWithAnEmptyTitleIsStillCreated()
        {
            var phone = AtTools();
            phone.Execute("tap recyclerView 4");
            phone.Execute("tap fab");
            // The dialog sets no check on the title: the note opens untitled and stays in the list.
            Assert.StartsWith("activity NoteActivity (up)", phone.Execute("dialog Create"));
            var list = phone.Execute("back");
            Assert.Contains("rv: list of 1", list);
            // Without a title, the row shows a date of the form two digits, dot, two digits, dot,
            // four digits.
            Assert.Matches(@"\[0\] Delete \| \d\d\.\d\d\.\d{4}\n", list);
        }
    }
}
