/*
 * Tracks which tutorial page is shown and keeps the button label in step with it. Pages set
 * through CurrentPage, by ContinueCommand, are pushed to the view through the ChangeView
 * interaction. Swipes reported through UpdateCurrentPage only update the field and the label. Both
 * paths end in UpdateButton.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Scan.Tutorial
{
    /// <summary>
    /// Hosts the three scan tutorial pages. Continuing past the last page marks the tutorial as
    /// seen and opens the scan.
    /// </summary>
    public class TutorialPagerViewModel : DorrerioBaseViewModel
    {
        /// <summary>
        /// Carries page numbers to the view so it can move its pager; raised on every set of
        /// CurrentPage.
        /// </summary>
        private readonly MvxInteraction<int> changeView = new MvxInteraction<int>();
        public IMvxInteraction<int> ChangeView => changeView;

        private int currentPage;
        public int CurrentPage
        {
            get => currentPage;
            set
            {
                currentPage = value;
                RaisePropertyChanged(() => CurrentPage);
                changeView.Raise(currentPage);
                UpdateButton();
            }
        }

        private string buttonText;
        public string ButtonText { get => buttonText; set { buttonText = value; RaisePropertyChanged(() => ButtonText); } }

        public ICommand ContinueCommand => new MvxCommand(Continue);

        /// <summary>
        /// Pages are numbered 0 to maxPages - 1, so with 3 the last page is 2, where the button
        /// reads "lets_go".
        /// </summary>
        private readonly int maxPages = 3;

        private readonly IResourceService resourceService;
        private readonly IPreferencesService preferencesService;

        public TutorialPagerViewModel(IResourceService resourceService, IPreferencesService preferencesService)
        {
            this.resourceService = resourceService;
            this.preferencesService = preferencesService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        private void Continue()
        {
            // From page 0, two taps move to pages 1 and 2; the third tap opens the scan instead of
            // moving to page 3.
            if (CurrentPage == maxPages - 1)
            {
                preferencesService.SetTutorialPref(true);
                NavigateTo<ScanViewModel>();
                return;
            }
            CurrentPage += 1;
        }

        /// <summary>
        /// For page changes that come from the view itself (swipes); nothing is sent back.
        /// </summary>
        public void UpdateCurrentPage(int page)
        {
            // Setting the field instead of CurrentPage keeps ChangeView from being raised back at
            // the view that just moved; no change notification for CurrentPage is raised here.
            currentPage = page;
            UpdateButton();
        }

        private void UpdateButton()
        {
            ButtonText = resourceService.GetText(CurrentPage == maxPages - 1 ? "lets_go" : "continue");
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("tutorial_title");
            // Gives the label for the current page, which is 0 on the first Setup.
            UpdateButton();
        }
    }
}
