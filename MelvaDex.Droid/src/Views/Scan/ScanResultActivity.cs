/*
 * Shows a scanned image with a list of results and lets the user rate the match through two thumb
 * animations. OnCreate sets up the result list, loads the same Lottie animation into both thumb
 * views (the no-match one rotated and tinted red), binds the views to the view model, and hooks a
 * scroll listener that moves the image slower than the content. Tapping a thumb layout disables
 * both layouts and plays its animation; when it ends, the activity, registered as the animator
 * listener, slides the header, content and feedback layout up by 72 dp while growing the content
 * by the same height. The toolbar item runs NavigateHomeSelected.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewModels.Scan;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Extensions;
using MelvaDex.Droid.Views.Base;
using AndroidX.Core.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Color = Android.Graphics.Color;
using MelvaDex.Droid.Converter;
using Android.Animation;
using Android.Views.Animations;
using Com.Airbnb.Lottie;
using MelvaDex.Core.Extensions;
using Com.Airbnb.Lottie.Model;
using Com.Airbnb.Lottie.Value;
using Java.Lang;

namespace MelvaDex.Droid.Views.Scan
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScanResultActivity : BaseToolbarActivity<ScanResultViewModel>, IMenuItemOnMenuItemClickListener, Animator.IAnimatorListener
    {
        private FrameLayout matchLayout;
        private LottieAnimationView matchThumbView;
        private FrameLayout noMatchLayout;
        private LottieAnimationView noMatchThumbView;
        private BaseSquareImageView scanIv;
        private NestedScrollView mainScroll;

        private FrameLayout mainContent;

        /// <summary>
        /// Duration in milliseconds shared by the header, content and feedback animations so they
        /// move together.
        /// </summary>
        private int scrollDuration = 300;

        /// <summary>
        /// Filled at the end of OnCreate with 72 dp in pixels; used both as the upward shift and as
        /// the content's added height.
        /// </summary>
        private float translateYPixel;

        protected override int LayoutId => Resource.Layout.activity_scan_result;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var resultRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.scan_result_recyclerview);
            resultRecyclerView.Adapter = new BaseRecyclerViewAdapter(new Cells.ScanResultCell(), BindingContext);
            resultRecyclerView.ItemTemplateId = Resource.Layout.cell_scan_result;

            // With nested scrolling off, the list does not scroll by itself and the outer
            // NestedScrollView drives all scrolling.
            resultRecyclerView.NestedScrollingEnabled = false;

            scanIv = FindViewById<BaseSquareImageView>(Resource.Id.scan_result_iv);
            var ratingTv = FindViewById<DorrerioTextView>(Resource.Id.scan_result_rating_tv);

            matchLayout = FindViewById<FrameLayout>(Resource.Id.scan_result_match_layout);
            matchThumbView = FindViewById<LottieAnimationView>(Resource.Id.scan_result_match_thumb);
            matchThumbView.SetAnimation(Resource.Raw.lottie_thumb);
            // Both thumb views report to this activity, so the end of either animation reaches
            // OnAnimationEnd.
            matchThumbView.AddAnimatorListener(this);

            noMatchLayout = FindViewById<FrameLayout>(Resource.Id.scan_result_no_match_layout);
            noMatchThumbView = FindViewById<LottieAnimationView>(Resource.Id.scan_result_no_match_thumb);
            noMatchThumbView.SetAnimation(Resource.Raw.lottie_thumb);
            noMatchThumbView.AddAnimatorListener(this);
            // Turned upside down so the shared thumb animation reads as a thumbs-down.
            noMatchThumbView.Rotation = 180;

            var colorFilter = new SimpleColorFilter(Color.ParseColor(Colors.Red).ToArgb());
            // The "**" key path matches every layer, so the whole no-match animation is drawn in
            // red.
            noMatchThumbView.AddValueCallback(new KeyPath(new string[] { "**" }), LottieProperty.ColorFilter, new LottieValueCallback(colorFilter));

            matchLayout.Click += PlayMatchAnimation;
            noMatchLayout.Click += PlayNoMatchAnimation;

            var legendLayout = FindViewById<LinearLayout>(Resource.Id.scan_result_legend_layout);
            var legendTv = FindViewById<TextView>(Resource.Id.scan_result_legend_tv);

            var set = this.CreateBindingSet<ScanResultActivity, ScanResultViewModel>();
            // The converter turns the view model's image bytes into the bitmap set on the square
            // image view.
            set.Bind(scanIv).For("Bitmap").To(vm => vm.ImageBytes).WithConversion<ByteToBitmapValueConverter>();
            set.Bind(resultRecyclerView).For(v => v.ItemsSource).To(vm => vm.ScanResults);
            set.Bind(resultRecyclerView).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Bind(ratingTv).To(vm => vm.RatingTitle);
            // These bindings add command calls to the same taps that start the thumb animations
            // above.
            set.Bind(matchLayout).For("Click").To(vm => vm.MatchFoundCommand);
            set.Bind(noMatchLayout).For("Click").To(vm => vm.NoMatchFoundCommand);
            set.Bind(legendLayout).For("Click").To(vm => vm.ShowLegendCommand);
            set.Bind(legendTv).To(vm => vm.Legend);
            set.Apply();

            mainContent = FindViewById<FrameLayout>(Resource.Id.scan_result_main);
            mainScroll = FindViewById<NestedScrollView>(Resource.Id.scan_result_nested_scrollview);
            mainScroll.ScrollChange += ScrollChangedEvent;

            translateYPixel = ConvertDpToPixel(72);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the scroll handler that was attached in OnCreate.
            mainScroll.ScrollChange -= ScrollChangedEvent;
        }

        /// <summary>
        /// The image moves up at 1/2.5 of the scroll distance: with ScrollY 250 it is translated to
        /// -100.
        /// </summary>
        private void ScrollChangedEvent(object sender, NestedScrollView.ScrollChangeEventArgs e)
        {
            //divide by 2.5 so the movement is different than the scrolling so it gets like a 3D effect
            scanIv.TranslationY = (int) -(e.ScrollY / 2.5f);
        }

        private void PlayMatchAnimation(object sender, EventArgs e)
        {
            // Both layouts are switched off so, once one thumb is tapped, the other cannot start
            // its animation too.
            matchLayout.Clickable = false;
            noMatchLayout.Clickable = false;
            matchThumbView.PlayAnimation();
        }

        private void PlayNoMatchAnimation(object sender, EventArgs e)
        {
            matchLayout.Clickable = false;
            noMatchLayout.Clickable = false;
            noMatchThumbView.PlayAnimation();
        }

        /// <summary>
        /// Called when either thumb animation finishes, since both use this listener.
        /// </summary>
        public void OnAnimationEnd(Animator animation)
        {
            StartTranslateAnimation();
        }

        private void StartTranslateAnimation()
        {
            // All three animations start in the same call with the same duration and shift.
            StartHeaderTranslateAnimation();
            StartContentTranslateAnimation();
            StartFeedbackTranslateAnimation();
        }

        private void StartHeaderTranslateAnimation()
        {
            var headerBg = FindViewById<FrameLayout>(Resource.Id.scan_result_header_bg);
            // A ViewPropertyAnimator starts on its own, so no Start call is needed here.
            headerBg.Animate().TranslationY(-translateYPixel).SetDuration(scrollDuration);
        }

        private void StartContentTranslateAnimation()
        {
            var anim = ObjectAnimator.OfFloat(mainContent, "TranslationY", -translateYPixel);
            anim.SetDuration(scrollDuration);

            // Height is read once at the start; for 1200 px and a 216 px shift it grows to 1416
            // while the view moves up 216, keeping its bottom edge in place.
            int oldHeight = mainContent.MeasuredHeight;
            ValueAnimator heightAnimation = ValueAnimator.OfInt(oldHeight, (int)(oldHeight + translateYPixel));
            heightAnimation.SetDuration(scrollDuration);
            // Each frame writes the animated height back into the layout parameters; reassigning
            // them makes the view lay out again at that height.
            heightAnimation.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) => {
                int layoutHeight = (int)heightAnimation.AnimatedValue;
                ViewGroup.LayoutParams layoutParams = mainContent.LayoutParameters;
                layoutParams.Height = layoutHeight;
                mainContent.LayoutParameters = layoutParams;
            };

            // Started together so the upward move and the height growth stay in step.
            anim.Start();
            heightAnimation.Start();
        }

        private void StartFeedbackTranslateAnimation()
        {
            var feedbackLayout = FindViewById<LinearLayout>(Resource.Id.scan_result_feedback_anim_layout);
            feedbackLayout.Animate().TranslationY(-translateYPixel).SetDuration(scrollDuration);
        }

        /// <summary>
        /// Scales by DensityDpi over the 160 dpi baseline: at 480 dpi, 72 dp becomes 72 × 3 = 216
        /// px.
        /// </summary>
        public float ConvertDpToPixel(float dp)
        {
            return dp * ((int)this.Resources.DisplayMetrics.DensityDpi / 160f);
        }

        /// <summary>
        /// Cancel, repeat and start events are needed by the listener interface but take no action.
        /// </summary>
        public void OnAnimationCancel(Animator animation)
        {
            
        }

        public void OnAnimationRepeat(Animator animation)
        {
            
        }

        public void OnAnimationStart(Animator animation)
        {
            
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.AddMenuItem(menu, this, "", "Home", Color.ParseColor(Colors.C13), 1);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Any item goes home; returning true marks the tap as handled.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            ViewModel.NavigateHomeSelected.Execute(null);
            return true;
        }
    }
}
