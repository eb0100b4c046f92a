using MvvmCross.Platforms.Android.Binding.Target;

namespace MelvaDex.Droid.Custom.Bindings {
    /// <summary>
    /// "AllowSwipe": whether the pager lets the user swipe on to the next page.
    /// </summary>
    public class DorrerioViewPagerAllowSwipeBinding : MvxAndroidTargetBinding<DorrerioViewPager, bool> {
        public DorrerioViewPagerAllowSwipeBinding(DorrerioViewPager target) : base(target) {
        }

        protected override void SetValueImpl(DorrerioViewPager target, bool value) {
            target.AllowSwipe = value;
        }
    }
}
