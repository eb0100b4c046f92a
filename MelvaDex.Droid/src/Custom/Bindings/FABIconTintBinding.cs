/*
 * Wraps the bound Color in a single-colour ColorStateList and sets it as the image tint, so the
 * icon keeps one colour in every button state.
 */
using Android.Content.Res;
using Android.Graphics;
using Google.Android.Material.FloatingActionButton;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MelvaDex.Droid.Custom.Bindings {
    /// <summary>
    /// "IconTint": the button's icon takes the bound colour.
    /// </summary>
    public class FABIconTintBinding : MvxAndroidTargetBinding<FloatingActionButton, Color> {
        public FABIconTintBinding(FloatingActionButton target) : base(target) {
        }

        protected override void SetValueImpl(FloatingActionButton target, Color value) {
            target.ImageTintList = ColorStateList.ValueOf(value);
        }
    }
}
