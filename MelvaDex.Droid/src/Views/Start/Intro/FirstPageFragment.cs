/*
 * Shows the first intro page: the title, description and a tappable "more" text are bound to the
 * view model, and a Lottie animation plays once the page becomes visible. OnCreateView finds the
 * views and keeps the animation view, which the UserVisibleHint setter needs before it can play
 * anything. OnResume then raises the hint, which starts the animation. A one-shot layout listener
 * trims the description to the whole lines that fit its laid-out height.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using MelvaDex.Core.ViewModels.Start.Intro;
using MelvaDex.Droid.Views.Base;
using Android.Widget;
using Com.Airbnb.Lottie;

namespace MelvaDex.Droid.Views.Start.Intro
{
    [MvxFragmentPresentation(Tag = "FirstPageFragment")]
    public class FirstPageFragment : BaseFragment<FirstPageViewModel>
    {
        /// <summary>
        /// Waits until the description view has been laid out and its real height is known, then
        /// limits the text to the lines that fit and ends it with an ellipsis.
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
                // Removed first so it runs only once, because changing the max lines causes
                // another layout pass that would otherwise call it again.
                descriptionTv.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                // Integer division drops a partial line, e.g. 300 px inner height with 48 px line
                // height (extra spacing included) gives 6 lines.
                int maxLines = (descriptionTv.Height - descriptionTv.PaddingTop - descriptionTv.PaddingBottom) / descriptionTv.LineHeight;
                descriptionTv.SetMaxLines(maxLines);
                descriptionTv.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
            }
        }

        private LottieAnimationView animationView;

        /// <summary>
        /// Set before playing and never cleared, so the animation plays only on the first visible
        /// hint of this fragment instance.
        /// </summary>
        private bool animationDone;

        protected override int LayoutId => Resource.Layout.fragment_intro_first;

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                base.UserVisibleHint = value;

                if (value)
                {
                    if (!animationDone)
                    {
                        // Null until OnCreateView runs, so an earlier hint does nothing and leaves
                        // animationDone false for a later try.
                        if (animationView != null)
                        {
                            animationDone = true;
                            // Rewinds to the first frame before playing.
                            animationView.Progress = 0;
                            animationView.PlayAnimation();
                        }
                    }
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var titleTv = view.FindViewById<TextView>(Resource.Id.first_page_title_tv);
            var descriptionTv = view.FindViewById<TextView>(Resource.Id.first_page_description_tv);
            var moreTv = view.FindViewById<TextView>(Resource.Id.expand_page_tv);
            animationView = view.FindViewById<LottieAnimationView>(Resource.Id.first_page_lottie_view);

            animationView.SetAnimation(Resource.Raw.intro_1);

            descriptionTv.ViewTreeObserver.AddOnGlobalLayoutListener(new DescriptionLayoutListener(descriptionTv));

            // Screens with a density below 2, such as 1.5, hide the animation entirely.
            if (Resources.DisplayMetrics.Density < 2)
            {
                animationView.Visibility = ViewStates.Gone;
            }

            var bindingSet = this.CreateBindingSet<FirstPageFragment, FirstPageViewModel>();
            bindingSet.Bind(titleTv).To(v => v.PossibilitiesTitle);
            bindingSet.Bind(descriptionTv).To(v => v.PossibilitiesContent);
            // The same text view is the click target for the command and also shows the More text.
            bindingSet.Bind(moreTv).For("Click").To(vm => vm.ShowMoreCommand);
            bindingSet.Bind(moreTv).To(v => v.More);

            bindingSet.Apply();

            return view;       

        }

        public override void OnResume()
        {
            base.OnResume();

            // Runs the setter above, so each resume tries to start the animation, but it plays
            // only if it has not played yet.
            UserVisibleHint = true;
        }
    }
}
