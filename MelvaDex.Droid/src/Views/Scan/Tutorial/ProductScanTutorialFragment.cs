/*
 * Shows the product scan tutorial page: a bound title and description plus a Lottie animation that
 * plays once, the first time the page becomes visible to the user. A one-shot layout listener
 * waits until the description has a measured height, then caps its line count so longer text ends
 * in an ellipsis instead of spilling out of its box. The animation is hidden on screens with a
 * density below 2.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Airbnb.Lottie;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MelvaDex.Core;
using MelvaDex.Core.ViewModels.Scan.Tutorial;
using MelvaDex.Droid.Views.Base;

namespace MelvaDex.Droid.Views.Scan.Tutorial
{
    [MvxFragmentPresentation(Tag = nameof(ProductScanTutorialFragment))]
    public class ProductScanTutorialFragment : BaseFragment<ProductScanTutorialViewModel>
    {
        /// <summary>
        /// Set after the first play, so paging back to this page does not restart the animation.
        /// </summary>
        private bool animationDone;
        /// <summary>
        /// Kept as a field because the UserVisibleHint setter may run before OnCreateView assigns
        /// it, which the null check there covers.
        /// </summary>
        private LottieAnimationView animationView;
        protected override int LayoutId => Resource.Layout.tutorial_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var titleTv = view.FindViewById<TextView>(Resource.Id.tv_title);
            var descriptionTv = view.FindViewById<TextView>(Resource.Id.tv_description);
            animationView = view.FindViewById<LottieAnimationView>(Resource.Id.animView);
            animationView.SetAnimation(Resource.Raw.fr_notenscan_nachher);

            // The height is zero until layout, so the line count can only be worked out in a
            // layout callback.
            descriptionTv.ViewTreeObserver.AddOnGlobalLayoutListener(
                new DescriptionLayoutListener(descriptionTv));

            // Density below 2, for example 1.5, hides the animation and leaves its space to the
            // text.
            if (Resources.DisplayMetrics.Density < 2)
            {
                animationView.Visibility = ViewStates.Gone;
            }

            var set = this.CreateBindingSet<ProductScanTutorialFragment, ProductScanTutorialViewModel>();
            set.Bind(titleTv).To(vm => vm.Subtitle);
            set.Bind(descriptionTv).To(vm => vm.Description);
            set.Apply();
            return view;
        }

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                base.UserVisibleHint = value;
                // Plays only when the page becomes visible, has not played yet and its view
                // exists; the progress is rewound to the start before playing.
                if (value && !animationDone && animationView != null)
                {
                    animationDone = true;
                    animationView.Progress = 0.0f;
                    animationView.PlayAnimation();
                }
            }
        }

        /// <summary>
        /// Runs once, on the first global layout of the description.
        /// </summary>
        private class DescriptionLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            private readonly TextView descriptionTv;

            public DescriptionLayoutListener(TextView descriptionTv)
            {
                this.descriptionTv = descriptionTv;
            }
            
            public void OnGlobalLayout()
            {
                // Removed first so the change to the max lines, which triggers another layout,
                // does not call this again.
                descriptionTv.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                var availableSpace = descriptionTv.Height - descriptionTv.PaddingTop - descriptionTv.PaddingBottom;
                // Whole lines that fit in the padded height, e.g. 300 px available with 48 px
                // lines (extra spacing included) gives 6 lines. Overflow is ellipsized at the end.
                var linesCount = availableSpace / descriptionTv.LineHeight;
                
                // A height below one line gives 0 here, which shows no text.
                descriptionTv.SetMaxLines(linesCount);
                descriptionTv.Ellipsize = TextUtils.TruncateAt.End;
            }
        }
    }
}
