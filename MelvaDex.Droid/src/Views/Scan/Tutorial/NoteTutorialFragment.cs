/*
 * Shows the first tutorial page as a title and a description bound to the view model. It has no
 * animation, so the shared tutorial layout's Lottie view is hidden.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Airbnb.Lottie;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MelvaDex.Core.ViewModels.Scan.Tutorial;
using MelvaDex.Droid.Views.Base;

namespace MelvaDex.Droid.Views.Scan.Tutorial
{
    [MvxFragmentPresentation(Tag = nameof(NoteTutorialFragment))]
    public class NoteTutorialFragment : BaseFragment<NoteTutorialViewModel>
    {
        protected override int LayoutId => Resource.Layout.tutorial_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var titleTv = view.FindViewById<TextView>(Resource.Id.tv_title);
            var descriptionTv = view.FindViewById<TextView>(Resource.Id.tv_description);
            var animationView = view.FindViewById<LottieAnimationView>(Resource.Id.animView);
            // Gone rather than Invisible, so the hidden animation takes up no space and the text
            // can use its area.
            animationView.Visibility = ViewStates.Gone;
            // The binding set only updates the views once Apply runs, so both bindings must be
            // declared before it.
            var set = this.CreateBindingSet<NoteTutorialFragment, NoteTutorialViewModel>();
            set.Bind(titleTv).To(vm => vm.Subtitle);
            set.Bind(descriptionTv).To(vm => vm.Description);
            set.Apply();
            return view;
        }
    }
}
