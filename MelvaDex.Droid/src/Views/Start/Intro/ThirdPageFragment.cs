/*
 * Runs the third intro page, which binds an attention title, its content, a show-more link, an
 * agreement checkbox and a label to ThirdPageViewModel and plays a Lottie animation a single time.
 * OnCreateView inflates through the base fragment, finds the views and loads the intro_third
 * animation. It also registers a one-shot listener that limits the description to the lines its
 * measured height can hold. On screens with density below 2 the animation is removed from the
 * layout. Separately, the UserVisibleHint setter plays the animation the first time the page is
 * shown after its view exists, and the animationDone flag then blocks any replay.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using MelvaDex.Core.ViewModels.Start.Intro;
using MelvaDex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Com.Airbnb.Lottie;
using static Android.Views.ViewTreeObserver;

namespace MelvaDex.Droid.Views.Start.Intro
{
    public class ThirdPageFragment : BaseFragment<ThirdPageViewModel>
    {
        private LottieAnimationView animationView;
        /// <summary>
        /// Flips to true on the first play and is never reset, so only the first visible hint on
        /// this instance plays the animation.
        /// </summary>
        private bool animationDone;
        protected override int LayoutId
          => Resource.Layout.fragment_third_intro;

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                base.UserVisibleHint = value;
                // If the hint comes before OnCreateView sets animationView, nothing happens and
                // animationDone stays false for a later hint.
                if (value && !animationDone && animationView != null)
                {
                    animationDone = true;
                    // Starts the animation from frame zero rather than wherever its progress was
                    // left.
                    animationView.Progress = 0;
                    animationView.PlayAnimation();
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var titleTv = view.FindViewById<TextView>(Resource.Id.titleTv);
            var descriptionTv = view.FindViewById<TextView>(Resource.Id.descriptionTv);
            var showMoreTv = view.FindViewById<TextView>(Resource.Id.showMoreTv);
            var agreementCheckbox = view.FindViewById<CheckBox>(Resource.Id.agreementCheckBox);
            var agreementTv = view.FindViewById<TextView>(Resource.Id.agreementTv);
            animationView = view.FindViewById<LottieAnimationView>(Resource.Id.animationView);
            animationView.SetAnimation(Resource.Raw.intro_third);
            // Height is zero until layout completes, so the max-line count is computed later in a
            // global layout listener.
            descriptionTv.ViewTreeObserver.AddOnGlobalLayoutListener(new DescriptionLayoutListener(descriptionTv));
            // Low-density screens, e.g. density 1.5, lose the animation entirely; Gone removes it
            // from layout rather than leaving a blank gap.
            if (Resources.DisplayMetrics.Density < 2)
            {
                animationView.Visibility = ViewStates.Gone;
            }
            var set = this.CreateBindingSet<ThirdPageFragment, ThirdPageViewModel>();
            // The checkbox click runs AcceptedCommand, and a tap on the show-more text runs
            // ShowMoreCommand.
            set.Bind(agreementCheckbox).For(nameof(agreementCheckbox.Click))
              .To<ThirdPageViewModel>(vm => vm.AcceptedCommand);
            set.Bind(showMoreTv).For(nameof(showMoreTv.Click))
              .To<ThirdPageViewModel>(vm => vm.ShowMoreCommand);
            // Title, description and show-more bind their Text explicitly, while the agreement
            // label relies on the TextView's default binding target.
            set.Bind(titleTv).For(v => v.Text)
              .To<ThirdPageViewModel>(vm => vm.AttentionTitle);
            set.Bind(descriptionTv). For(v=>v.Text)
              .To<ThirdPageViewModel>(vm => vm.AttentionContent);
            set.Bind(showMoreTv). For(v=>v.Text)
              .To<ThirdPageViewModel>(vm => vm.More);
            set.Bind(agreementTv)
              .To<ThirdPageViewModel>(vm => vm.Accept);
            set.Apply();

            return view;
        }

        /// <summary>
        /// Sets the description's max lines once, from its laid-out height, with an ending
        /// ellipsis.
        /// </summary>
        class DescriptionLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            private readonly TextView descriptionTv;
            public DescriptionLayoutListener(TextView descriptionTv)
            {
                this.descriptionTv = descriptionTv;
            }

            public void OnGlobalLayout()
            {
                // Unregisters itself before SetMaxLines, which triggers a new layout pass that
                // would otherwise fire this listener again.
                descriptionTv.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                // Whole lines that fit the padded height, e.g. (400 - 20 - 20) / 45 = 8 with the
                // extra spacing inside the line height; integer division drops a partial line.
                var lines = (descriptionTv.Height - descriptionTv.PaddingTop - descriptionTv.PaddingBottom) / descriptionTv.LineHeight;
                descriptionTv.SetMaxLines(lines);
                // Any text past the capped lines ends in an ellipsis instead of a clipped partial
                // line.
                descriptionTv.Ellipsize = TextUtils.TruncateAt.End;
            }
        }
    }
}
