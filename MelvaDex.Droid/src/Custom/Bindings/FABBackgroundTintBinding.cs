/*
 * Turns a bound Color into a one-colour ColorStateList and sets it as the button's background
 * tint, so every state, such as pressed or disabled, shows that same colour.
 */
using Android.Content.Res;
using Android.Graphics;
using Google.Android.Material.FloatingActionButton;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MelvaDex.Droid.Custom.Bindings {
    /// <summary>
    /// "BackgroundTint": the button's background takes the bound colour.
    /// </summary>
    public class FABBackgroundTintBinding : MvxAndroidTargetBinding<FloatingActionButton, Color> {
        public FABBackgroundTintBinding(FloatingActionButton target) : base(target) {
        }

        protected override void SetValueImpl(FloatingActionButton target, Color value) {
            target.BackgroundTintList = ColorStateList.ValueOf(value);
        }
    }
}
