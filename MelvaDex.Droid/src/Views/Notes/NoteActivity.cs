/*
 * Edits a single note in a portrait-only toolbar activity. The text field is bound to the view
 * model's Content, the activity title follows NoteTitle, and tapping the toolbar runs
 * ChangeTitleSelected. A checkmark menu item runs SaveSelected. The soft keyboard is tied to the
 * field's focus, which OnResume and OnPause set and clear.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using Android.Views;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewModels.Tools.Notes.Note;
using MelvaDex.Droid.Views.Base;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Droid.Extensions;

namespace MelvaDex.Droid.Views.Notes
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class NoteActivity : BaseToolbarActivity<NoteViewModel>, IMenuItemOnMenuItemClickListener
	{
		protected override int LayoutId => Resource.Layout.activity_note;

		private TextInputEditText noteEt;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			Toolbar.SetNavigationIcon(Resource.Drawable.back);
			Toolbar.NavigationIcon.SetTint(Color.ParseColor(Colors.C13));

			noteEt = FindViewById<TextInputEditText>(Resource.Id.et_notes);
			// Gaining focus shows the keyboard and losing it hides the keyboard. OnResume and
			// OnPause drive this handler through RequestFocus and ClearFocus.
			noteEt.FocusChange += (sender, e) =>
			{
				var input = GetSystemService(InputMethodService) as Android.Views.InputMethods.InputMethodManager;

				if (e.HasFocus)
				{
					input.ShowSoftInput(noteEt, Android.Views.InputMethods.ShowFlags.Forced);
					input.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
				}
				else
				{
					input.HideSoftInputFromWindow(noteEt.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
				}
			};

			var set = this.CreateBindingSet<NoteActivity, NoteViewModel>();

			// The binding targets the toolbar's Click event, so a tap anywhere on the toolbar runs
			// ChangeTitleSelected.
			set.Bind(Toolbar).For("Click").To(vm => vm.ChangeTitleSelected);
			set.Bind(noteEt).To(vm => vm.Content);
			set.Bind(this).For(act => act.Title).To(vm => vm.NoteTitle);

			set.Apply();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Adds one checkmark item with this activity as its listener, so a tap reaches
			// OnMenuItemClick.
			this.AddMenuItem(menu, this, "", "checkmark", Color.ParseColor(Colors.C13), 1);

			return base.OnCreateOptionsMenu(menu);
		}

		public bool OnMenuItemClick(IMenuItem item)
		{
			// Only the checkmark item is added, so any menu click saves. Returning true marks the
			// click as handled.
			ViewModel.SaveSelected.Execute();

			return true;
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Requesting focus fires the focus handler, which opens the keyboard each time the
			// screen resumes.
			noteEt.RequestFocus();
		}

		protected override void OnPause()
		{
			base.OnPause();

			// Clearing focus fires the handler's hide branch, so the keyboard closes when the
			// activity pauses.
			noteEt.ClearFocus();
		}
	}
}
