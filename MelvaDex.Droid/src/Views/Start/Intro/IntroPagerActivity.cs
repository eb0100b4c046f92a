/*
 * Hosts the three intro pages in a swipeable pager, with one indicator per page and a continue
 * button whose text, enabled state and command come from the view model. Page changes arrive from
 * two sources: the pager's scroll events and the view model's Interaction requests, which carry a
 * page index. Both paths end in TintIndicatorsAtPosition, which highlights one indicator and
 * reports the index back to the view model. Swiping is allowed only while CanContinue is true, and
 * Back steps to the previous page before it leaves from the first one.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewModels.Start.Intro;
using Google.Android.Material.AppBar;
using MvvmCross.Base;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Views.Base;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.ViewModels;
using AndroidX.ViewPager.Widget;
using System.Collections.Generic;
using MvvmCross.Binding.BindingContext;
using System.Reactive.Linq;

namespace MelvaDex.Droid.Views.Start.Intro
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class IntroPagerActivity : BaseToolbarActivity<IntroPagerViewModel>
    {
        private DorrerioViewPager viewPager;
        private ImageView firstPageIndicator;
        private ImageView secondPageIndicator;
        private ImageView thirdPageIndicator;
        private Button continueBtn;
        private List<MvxViewPagerFragmentInfo> fragments;
        private IMvxInteraction<int> interaction;

        public override bool IsNavigateUp { get { return true; } }

        public string Title { get { return string.Empty; } }

        /// <summary>
        /// Unsubscribes from the old interaction before taking the new one, so rebinding never
        /// leaves two handlers moving the pager.
        /// </summary>
        public IMvxInteraction<int> Interaction
        {
            get => interaction;
            set
            {
                if (interaction != null)
                    interaction.Requested -= OnInteractionRequested;

                interaction = value;
                if (interaction != null)
                    interaction.Requested += OnInteractionRequested;
            }
        }

        protected override int LayoutId => Resource.Layout.page_intro;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayShowTitleEnabled(false);
            // A null outline provider gives the app bar no outline, so it casts no shadow.
            FindViewById<AppBarLayout>(Resource.Id.appBarLayout).OutlineProvider = null;

            continueBtn = FindViewById<Button>(Resource.Id.continue_intro_btn);
            viewPager = FindViewById<DorrerioViewPager>(Resource.Id.viewpager);

            SetupViewPager();

            var set = this.CreateBindingSet<IntroPagerActivity, IntroPagerViewModel>();
            set.Bind(continueBtn).For("Click").To(vm => vm.ContinueCommand);
            set.Bind(continueBtn).For(v => v.Text).To(vm => vm.ButtonText);
            set.Bind(continueBtn).For(v => v.Enabled).To(vm => vm.CanContinue);
            // Uses the flag that enables the button, so swiping to later pages is blocked while
            // continuing is blocked.
            set.Bind(viewPager).For("AllowSwipe").To(vm => vm.CanContinue);

            // One-way, because the view model supplies the interaction and this activity only
            // listens to it.
            set.Bind(this).For(view => view.Interaction).To(viewModel => viewModel.Interaction).OneWay();
            set.Apply();
        }

        /// <summary>
        /// The requested value is a page index: the pager jumps to that page, and the indicators
        /// and view model follow.
        /// </summary>
        private void OnInteractionRequested(object sender, MvxValueEventArgs<int> eventArgs)
        {
            var value = eventArgs.Value;
            viewPager.CurrentItem = value;
            TintIndicatorsAtPosition(value);
        }

        private void SetupViewPager()
        {
            //we need to hide viewpager at beginning and change content
            //because of crash in ChildViews -> per layout: AssertOnMainThread
            //if we will bind fragments to viewpager and implement page transformer - we will
            //obtain space under the viewpager because we are making async changings
            //we need this strange work around
            viewPager.Visibility = ViewStates.Invisible;

            firstPageIndicator = FindViewById<ImageView>(Resource.Id.first_page_indicator);
            secondPageIndicator = FindViewById<ImageView>(Resource.Id.second_page_indicator);
            thirdPageIndicator = FindViewById<ImageView>(Resource.Id.third_page_indicator);

            var zoomOutPageTransformer = new ZoomOutPageTransformer(viewPager);

            // False keeps the normal drawing order of pages.
            viewPager.SetPageTransformer(false, zoomOutPageTransformer);

            // List order sets the page positions 0, 1 and 2, which must match the cases in
            // TintIndicatorsAtPosition.
            fragments = new List<MvxViewPagerFragmentInfo>
            {
                new MvxViewPagerFragmentInfo(null, nameof(FirstPageFragment), typeof(FirstPageFragment),
                    new MvxViewModelRequest(typeof(FirstPageViewModel))),
                new MvxViewPagerFragmentInfo(null, nameof(SecondPageFragment), typeof(SecondPageFragment),
                    new MvxViewModelRequest(typeof(SecondPageViewModel))),
                new MvxViewPagerFragmentInfo(null, nameof(ThirdPageFragment), typeof(ThirdPageFragment),
                    new MvxViewModelRequest(typeof(ThirdPageViewModel))) 
            };

            var adapter = new MvxCachingFragmentStatePagerAdapter(this, SupportFragmentManager, fragments);

            viewPager.Adapter = adapter;

            // Fires repeatedly while pages move. Position is the leftmost visible page, so a drag
            // from page 0 toward 1 keeps reporting 0 until page 1 settles, and the view model is
            // updated on every call.
            viewPager.PageScrolled += (object sender, ViewPager.PageScrolledEventArgs e) =>
            {
                TintIndicatorsAtPosition(e.Position);
            };

            //we need to make delay here so as images could set in viewPager
            Observable.Start(() => viewPager)
                .Delay(TimeSpan.FromMilliseconds(500))
                .Subscribe(pager =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // A one-pixel fake drag makes the pager scroll and apply the page transformer
                    // to its pages before the pager is shown.
                    pager.BeginFakeDrag();
                    pager.FakeDragBy(1f);
                    pager.EndFakeDrag();
                    pager.Visibility = ViewStates.Visible;
                });
            });
        }

        /// <summary>
        /// Every indicator is first reset to the dim color, then the one for the position is
        /// highlighted. A position outside 0 to 2 leaves all indicators dim but is still passed to
        /// the view model.
        /// </summary>
        private void TintIndicatorsAtPosition(int position)
        {
            firstPageIndicator.SetColorFilter(Color.ParseColor(Colors.WhiteAlpha43));
            secondPageIndicator.SetColorFilter(Color.ParseColor(Colors.WhiteAlpha43));
            thirdPageIndicator.SetColorFilter(Color.ParseColor(Colors.WhiteAlpha43));

            switch (position)
            {
                case 0:
                    firstPageIndicator.SetColorFilter(Color.ParseColor(Colors.C13)); break;
                case 1:
                    secondPageIndicator.SetColorFilter(Color.ParseColor(Colors.C13)); break;
                case 2:
                    thirdPageIndicator.SetColorFilter(Color.ParseColor(Colors.C13)); break;
            }

            ViewModel.UpdateCurrentPage(position);
        }

        public override void OnBackPressed()
        {
            // Back walks the pages in reverse, for example from 2 to 1 to 0, and the default back
            // handling runs only on page 0.
            if (viewPager.CurrentItem == 0)
            {
                base.OnBackPressed();
            }
            else
            {
                viewPager.CurrentItem = viewPager.CurrentItem - 1;
            }
        }
    }
}
