/*
 * Hosts three tutorial pages in a view pager with three indicator icons, a continue button bound
 * to the view model, and paging that the view model can drive. The view model's ChangeView
 * interaction moves the pager to a requested page; swiping also retints the indicators, and every
 * tint reports the current page back to the view model. The pager starts invisible, and after a
 * 500 ms delay a one-pixel fake drag on the main thread makes it lay out and report a scroll
 * before it is shown. Back steps to the previous page and only leaves the activity from the first
 * page.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.ViewModels;
using Com.Airbnb.Lottie;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewModels.Scan.Tutorial;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Views.Base;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;

namespace MelvaDex.Droid.Views.Scan.Tutorial
{
    /// <summary>
    /// NoHistory keeps the activity off the back stack once the user has left it.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class TutorialPagerActivity : BaseToolbarActivity<TutorialPagerViewModel>
    {
        private DorrerioViewPager viewPager;
        private ImageView firstViewIndicator;
        private ImageView secondViewIndicator;
        private ImageView thirdViewIndicator;
        /// <summary>
        /// The interaction the pager currently listens to; the ChangeView setter keeps it in step.
        /// </summary>
        private IMvxInteraction<int> changeView;

        protected override int LayoutId => Resource.Layout.tutorial_pager_view;

        public IMvxInteraction<int> ChangeView
        {
            get => changeView;
            set
            {
                // Detaches the old interaction first, so only the latest one moves the pager.
                if (changeView != null)
                {
                    changeView.Requested -= OnInteractionRequested;
                }
                changeView = value;
                changeView.Requested += OnInteractionRequested;
            }
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var button = FindViewById<Button>(Resource.Id.button_continue);
            viewPager = FindViewById<DorrerioViewPager>(Resource.Id.viewpager);
            // Runs before the bindings are applied, so the pager and indicators exist when the
            // ChangeView binding first fires.
            SetupViewPager();

            var set = this.CreateBindingSet<TutorialPagerActivity, TutorialPagerViewModel>();
            set.Bind(button)
                .For(nameof(button.Click))
                .To(vm => vm.ContinueCommand);

            set.Bind(button)
                .For(btn => btn.Text)
                .To(vm => vm.ButtonText);

            // One-way, because the view model pushes the interaction to the view and nothing flows
            // back.
            set.Bind(this)
                .For(view => view.ChangeView)
                .To(viewModel => viewModel.ChangeView)
                .OneWay();
            set.Apply();
        }

        /// <summary>
        /// The value is a page index; the pager jumps to it and the indicators follow.
        /// </summary>
        private void OnInteractionRequested(object sender, MvxValueEventArgs<int> eventArgs)
        {
            int value = eventArgs.Value;
            viewPager.CurrentItem = value;
            TintIndicatorsAtPosition(value);
        }

        private void SetupViewPager()
        {
            // Kept hidden until the fake drag below has set the first page up.
            viewPager.Visibility = Android.Views.ViewStates.Invisible;
            firstViewIndicator = FindViewById<ImageView>(Resource.Id.tutorial_check1);
            secondViewIndicator = FindViewById<ImageView>(Resource.Id.tutorial_check2);
            thirdViewIndicator = FindViewById<ImageView>(Resource.Id.tutorial_check3);
            ZoomOutPageTransformer zoomOutPageTransformer = new ZoomOutPageTransformer(viewPager);
            viewPager.SetPageTransformer(false, zoomOutPageTransformer);
            // The order of this list sets the page index: note is 0, product scan 1 and QR scan 2,
            // which match the three indicators.
            List<MvxViewPagerFragmentInfo> fragmentsInfo = new List<MvxViewPagerFragmentInfo>()
            {
                new MvxViewPagerFragmentInfo(
                    null,
                    nameof(NoteTutorialFragment),
                    typeof(NoteTutorialFragment),
                    new MvxViewModelRequest(typeof(NoteTutorialViewModel))),
                new MvxViewPagerFragmentInfo(
                    null,
                    nameof(ProductScanTutorialFragment),
                    typeof(ProductScanTutorialFragment),
                    new MvxViewModelRequest(typeof(ProductScanTutorialViewModel))),
                new MvxViewPagerFragmentInfo(
                    null,
                    nameof(QRScanTutorialFragment),
                    typeof(QRScanTutorialFragment),
                    new MvxViewModelRequest(typeof(QRScanTutorialViewModel)))
            };
            var adapter = new MvxCachingFragmentStatePagerAdapter(this, SupportFragmentManager, fragmentsInfo);
            viewPager.Adapter = adapter;
            // Position is the page at the left edge of the scroll, so during a swipe the indicator
            // stays on the page being left until it passes.
            viewPager.PageScrolled += (sender, e) => TintIndicatorsAtPosition(e.Position);

            Observable
                .Start(() => viewPager)
                .Delay(System.TimeSpan.FromMilliseconds(500))
                .Subscribe(pager =>
            {
                // The delayed value arrives off the UI thread, and the pager may only be touched
                // on the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    pager.BeginFakeDrag();
                    // A one-pixel drag makes the pager report a scroll, so PageScrolled tints the
                    // first indicator and the transformer is applied before the pager is shown.
                    pager.FakeDragBy(1);
                    pager.EndFakeDrag();
                    pager.Visibility = Android.Views.ViewStates.Visible;
                });
            });
        }

        /// <summary>
        /// All three indicators are dimmed first and then the one at the position is highlighted; a
        /// position outside 0 to 2 leaves all of them dimmed but is still passed to the view model.
        /// </summary>
        private void TintIndicatorsAtPosition(int position)
        {
            firstViewIndicator.SetColorFilter(Color.ParseColor(Colors.WhiteAlpha43));
            secondViewIndicator.SetColorFilter(Color.ParseColor(Colors.WhiteAlpha43));
            thirdViewIndicator.SetColorFilter(Color.ParseColor(Colors.WhiteAlpha43));

            switch (position)
            {
                case 0 :
                    firstViewIndicator.SetColorFilter(Color.ParseColor(Colors.C13));
                    break;
                case 1:
                    secondViewIndicator.SetColorFilter(Color.ParseColor(Colors.C13));
                    break;
                case 2:
                    thirdViewIndicator.SetColorFilter(Color.ParseColor(Colors.C13));
                    break;
                default:
                    break;
            }
            ViewModel.UpdateCurrentPage(position);
        }

        public override void OnBackPressed()
        {
            // On the first page back leaves the activity; on any later page it moves to the
            // previous page instead.
            if (viewPager.CurrentItem == 0)
            {
                base.OnBackPressed();
            }
            else
            {
                viewPager.CurrentItem -= 1;
            }
        }
    }
}
