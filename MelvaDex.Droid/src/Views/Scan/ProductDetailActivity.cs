/*
 * Shows a product's detail screen and lets the user give match or no-match feedback with an
 * animated thumb. Tapping either feedback area locks both areas and plays that area's Lottie
 * animation. The activity listens for the end of both animations, and when one ends it slides the
 * header, content and feedback layouts up by 72 dp over 300 ms. The rating text, favourite button
 * and feedback commands are bound to the view model.
 */
using Android.Animation;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Airbnb.Lottie;
using Com.Airbnb.Lottie.Model;
using Com.Airbnb.Lottie.Value;
using Google.Android.Material.FloatingActionButton;
using MvvmCross.Binding.BindingContext;
using System;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Core.ViewModels.Scan;
using static Android.Animation.Animator;

namespace MelvaDex.Droid.Views.Scan
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class ProductDetailActivity : DorrerioBaseWebActivity<ProductDetailViewModel>, IAnimatorListener
    {
        /// <summary>
        /// Tapping this area plays the match animation, and the same tap is also bound to the match
        /// command.
        /// </summary>
        private FrameLayout matchLayout;
        private LottieAnimationView matchThumbView;

        /// <summary>
        /// The no-match thumb reuses the check animation, turned upside down and tinted red.
        /// </summary>
        private FrameLayout noMatchLayout;
        private LottieAnimationView noMatchThumbView;

        /// <summary>
        /// Both values are set at the end of OnCreate and shared by all three slide animations.
        /// </summary>
        private int scrollDuration;
        private float translateYPixel;

        protected override int LayoutId => Resource.Layout.layout_activity_product_detail;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var ratingTv = FindViewById<DorrerioTextView>(Resource.Id.tv_rating);
            var favoriteButton = FindViewById<FloatingActionButton>(Resource.Id.fab_favorite);

            matchLayout = FindViewById<FrameLayout>(Resource.Id.lottie_layout_match);
            matchThumbView = FindViewById<LottieAnimationView>(Resource.Id.lottie_match);
            matchThumbView.SetAnimation(Resource.Raw.green_check);
            matchThumbView.AddAnimatorListener(this);

            noMatchLayout = FindViewById<FrameLayout>(Resource.Id.lottie_layout_no_match);
            noMatchThumbView = FindViewById<LottieAnimationView>(Resource.Id.lottie_no_match);
            // The same animation resource as the match thumb, made distinct by the rotation and
            // colour filter below.
            noMatchThumbView.SetAnimation(Resource.Raw.green_check);
            noMatchThumbView.AddAnimatorListener(this);
            noMatchThumbView.Rotation = 180;

            var filter = new SimpleColorFilter(Color.ParseColor(MelvaDex.Core.Resources.Colors.Red).ToArgb());
            // The "**" key path matches every layer, so the whole animation is tinted red.
            noMatchThumbView.AddValueCallback(
              new KeyPath("**"),
              LottieProperty.ColorFilter,
              new LottieValueCallback(filter));

            // These handlers run alongside the Click bindings set up below, so one tap plays the
            // animation and runs the view model command.
            matchLayout.Click += PlayMatchAnimation;
            noMatchLayout.Click += PlayNoMatchAnimation;


            var bindingSet = this.CreateBindingSet<ProductDetailActivity, ProductDetailViewModel>();

            bindingSet.Bind(ratingTv)
              .To(vm => vm.RatingTitle);
            bindingSet.Bind(favoriteButton)
              .For("Click")
              .To(vm => vm.FavoriteButtonCommand);
            bindingSet.Bind(favoriteButton)
              .For("IconTint")
              .To(vm => vm.Favorite)
              .WithConversion<BoolToIconColorValueConverter>();
            bindingSet.Bind(favoriteButton)
              .For(v => v.Visibility)
              .To(vm => vm.ShowFavorite)
              .WithConversion<BoolToViewStateValueConverter>();
            bindingSet.Bind(matchLayout)
              .For("Click")
              .To(vm => vm.MatchFoundCommand);
            bindingSet.Bind(noMatchLayout)
              .For("Click")
              .To(vm => vm.NoMatchFoundCommand);

            bindingSet.Apply();


            scrollDuration = 300; // ms
            // For example, on a screen whose DensityDpi is 480, 72 dp becomes 72 * 3 = 216 pixels.
            translateYPixel = ConvertDpToPixel(72);
        }

        private void PlayMatchAnimation(object sender, EventArgs e)
        {
            // Disabling both areas keeps a second tap from starting another thumb animation and
            // another slide.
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
        /// Both thumb views register this activity as their listener, so whichever thumb animation
        /// finishes starts the slide.
        /// </summary>
        public void OnAnimationEnd(Android.Animation.Animator animation)
        {
            StartTranslateAnimation();
        }

        private void StartTranslateAnimation()
        {
            StartHeaderTranslateAnimation();
            StartContentTranslateAnimation();
            StartFeedbackTranslateAnimation();
        }

        private void StartHeaderTranslateAnimation()
        {
            var header = FindViewById<FrameLayout>(Resource.Id.layout_header);

            // The property animator starts on its own, so nothing needs to call Start here.
            header.Animate().TranslationY(-translateYPixel).SetDuration(scrollDuration);
        }

        private void StartContentTranslateAnimation()
        {
            var content = FindViewById<FrameLayout>(Resource.Id.layout_content);
            var translationAnimation = ObjectAnimator.OfFloat(content, "TranslationY", (-translateYPixel));
            translationAnimation.SetDuration(scrollDuration);

            // The height grows by the same amount the view moves up, so its bottom edge stays put
            // and the freed space is filled. The start value is the height measured before the
            // animation.
            var heightAnimation = ValueAnimator.OfInt(content.MeasuredHeight, (int)(content.MeasuredHeight + translateYPixel));
            heightAnimation.SetDuration(scrollDuration);
            heightAnimation.Update += (sender, e) =>
            {
                var value = (int)heightAnimation.AnimatedValue;
                var layoutParams = content.LayoutParameters;
                layoutParams.Height = value;
                // Assigning the layout parameters back on each frame makes the view lay itself out
                // again at the new height.
                content.LayoutParameters = layoutParams;
            };

            translationAnimation.Start();
            heightAnimation.Start();
        }

        private void StartFeedbackTranslateAnimation()
        {
            var feedbackLayout = FindViewById<LinearLayout>(Resource.Id.layout_feedback);

            feedbackLayout.Animate().TranslationY(-translateYPixel).SetDuration(scrollDuration);
        }

        public float ConvertDpToPixel(float dp)
        {
            // The 160 dpi baseline gives a scale of 1. DensityDpi is cast to int before the
            // division, so the scale is the ratio of the two densities.
            return dp * ((int)Resources.DisplayMetrics.DensityDpi / 160f);
        }

        /// <summary>
        /// These listener callbacks are required by the interface, and this activity does nothing
        /// in them.
        /// </summary>
        public void OnAnimationCancel(Android.Animation.Animator animation) { }

        public void OnAnimationRepeat(Android.Animation.Animator animation) { }

        public void OnAnimationStart(Android.Animation.Animator animation) { }
    }
}
