using Android.Graphics;
using FFImageLoading.Cross;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MelvaDex.Droid.Custom.Bindings {
    /// <summary>
    /// "TintColor": the image is drawn in the bound colour. The filter is set on the view, so it
    /// also applies to the image the loader puts in later.
    /// </summary>
    public class CachedImageViewImageColorBinding : MvxAndroidTargetBinding<MvxCachedImageView, Color> {
        public CachedImageViewImageColorBinding(MvxCachedImageView target) : base(target) {
        }

        protected override void SetValueImpl(MvxCachedImageView target, Color value) {
            target.SetColorFilter(value, PorterDuff.Mode.SrcIn);
        }
    }
}
