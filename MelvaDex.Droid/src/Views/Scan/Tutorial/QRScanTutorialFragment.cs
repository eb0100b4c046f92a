/*
 * Shows the QR scan tutorial page with the same structure as the product scan page: a bound title
 * and description, and a Lottie animation that plays once when the page first becomes visible to
 * the user. After the first layout the description is limited to the whole lines that fit in its
 * padded height, with the overflow ellipsized. The animation is hidden when the screen density is
 * below 2.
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
    [MvxFragmentPresentation(Tag = nameof(QRScanTutorialFragment))]
    public class QRScanTutorialFragment : BaseFragment<QRScanTutorialViewModel>
    {
        /// <summary>
        /// Guards against replaying the animation each time the user pages back to this page.
        /// </summary>
        private bool animationDone;
        private LottieAnimationView animationView;
        protected override int LayoutId => Resource.Layout.tutorial_view;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var titleTv = view.FindViewById<TextView>(Resource.Id.tv_title);
            var descriptionTv = view.FindViewById<TextView>(Resource.Id.tv_description);
            animationView = view.FindViewById<LottieAnimationView>(Resource.Id.animView);
            // The animation asset differs from the product scan page, which otherwise shares the
            // same layout.
            animationView.SetAnimation(Resource.Raw.fr_notenscan_voher);
            
            // Deferred to layout time because the view has no measured height yet.
            descriptionTv.ViewTreeObserver.AddOnGlobalLayoutListener(
                new DescriptionLayoutListener(descriptionTv));

            // Low density screens, below 2, drop the animation so the text has more room.
            if (Resources.DisplayMetrics.Density < 2)
            {
                animationView.Visibility = ViewStates.Gone;
            }

            var set = this.CreateBindingSet<QRScanTutorialFragment, QRScanTutorialViewModel>();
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
                // The null check covers a visibility change that arrives before the view is
                // created.
                if (value && !animationDone && animationView != null)
                {
                    animationDone = true;
                    animationView.Progress = 0.0f;
                    animationView.PlayAnimation();
                }
            }
        }

        private class DescriptionLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            private readonly TextView descriptionTv;

            public DescriptionLayoutListener(TextView textView)
            {
                descriptionTv = textView;
            }

            public void OnGlobalLayout()
            {
                // Unregistering first keeps this from running again when SetMaxLines triggers a
                // new layout.
                descriptionTv.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                var availableSpace = descriptionTv.Height - descriptionTv.PaddingTop - descriptionTv.PaddingBottom;
                // Integer division drops a partial line, for example 250 px of space with 48 px
                // lines gives 5.
                var linesCount = availableSpace / descriptionTv.LineHeight;
                
                descriptionTv.SetMaxLines(linesCount);

                descriptionTv.Ellipsize = TextUtils.TruncateAt.End;
            }
        }
    }
}
