/*
 * Runs the three-page intro pager. It tracks the visible page, gates and labels the continue
 * button, and leaves the intro after the last page. Setup subscribes to the three pages' accepted
 * messages and copies each IsAccepted into the matching flag, and every flag or page change reruns
 * UpdateButton. Page changes made here reach the view through Interaction, while pages reported by
 * the view arrive through UpdateCurrentPage.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MelvaDex.Core.Messages;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Start.Intro
{
    public class IntroPagerViewModel : DorrerioBaseViewModel
    {
        readonly IMvxMessenger messenger;
        readonly IResourceService resourceService;

        /// <summary>
        /// The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
        /// default and end once their token is collected.
        /// </summary>
        MvxSubscriptionToken firstAcceptedToken;
        MvxSubscriptionToken secondAcceptedToken;
        MvxSubscriptionToken thirdAcceptedToken;

        /// <summary>
        /// Starts true, unlike the other two flags, so page 0 allows continuing before any
        /// FirstPageAcceptedMessage arrives.
        /// </summary>
        bool isFirstAccepted = true;

        MvxInteraction<int> interaction = new MvxInteraction<int>();

        private int currentPage;
        public int CurrentPage
        {
            get => currentPage;
            // Order matters here. The interaction first tells the view to show the new page, and
            // then UpdateButton reads this new value to pick the gate flag and the label.
            set
            {
                currentPage = value;
                RaisePropertyChanged(() => CurrentPage);
                interaction.Raise(currentPage);
                UpdateButton();
            }
        }

        private string buttonText;
        public string ButtonText
        {
            get => buttonText;
            set
            {
                buttonText = value;
                RaisePropertyChanged(() => ButtonText);
            }
        }

        public bool IsFirstAccepted
        {
            get => isFirstAccepted;
            set
            {
                isFirstAccepted = value;
                RaisePropertyChanged(() => IsFirstAccepted);
                UpdateButton();
            }
        }

        private bool isSecondAccepted;
        public bool IsSecondAccepted
        {
            get => isSecondAccepted;
            set
            {
                isSecondAccepted = value;
                RaisePropertyChanged(() => IsSecondAccepted);
                UpdateButton();
            }
        }

        private bool isThirdAccepted;
        public bool IsThirdAccepted
        {
            get => isThirdAccepted;
            set
            {
                isThirdAccepted = value;
                RaisePropertyChanged(() => IsThirdAccepted);
                UpdateButton();
            }
        }

        private bool canContinue;
        public bool CanContinue
        {
            get => canContinue;
            set
            {
                canContinue = value;
                RaisePropertyChanged(() => CanContinue);
            }
        }

        public IMvxInteraction<int> Interaction => interaction;

        /// <summary>
        /// Pages are numbered 0 to 2, so reaching 3 means the intro is finished.
        /// </summary>
        readonly int maxPages = 3;

        public IntroPagerViewModel(IMvxMessenger messenger, IResourceService resourceService)
        {
            this.messenger = messenger;
            this.resourceService = resourceService;
        }

        public override void Setup()
        {
            base.Setup();

            firstAcceptedToken = messenger.Subscribe<FirstPageAcceptedMessage>(message => { IsFirstAccepted = message.IsAccepted; });
            secondAcceptedToken = messenger.Subscribe<SecondPageAcceptedMessage>(message => { IsSecondAccepted = message.IsAccepted; });
            thirdAcceptedToken = messenger.Subscribe<ThirdPageAcceptedMessage>(message => { IsThirdAccepted = message.IsAccepted; });
        }

        public ICommand ContinueCommand => new MvxCommand(Continue);

        /// <summary>
        /// Advances through the setter, so the view is paged and the button refreshed. For example,
        /// on page 2 the new value is 3, which equals maxPages, so the intro-finished hint is sent
        /// and MainViewModel is opened. UpdateButton has no case for 3. This method does not itself
        /// test CanContinue.
        /// </summary>
        void Continue()
        {
            CurrentPage += 1;
            if (CurrentPage == maxPages)
            {
                ChangePresentation(new IntroFinishedHint());
                NavigateTo<MainViewModel>();
            }
        }

        /// <summary>
        /// Writes the backing field directly, so neither PropertyChanged nor the interaction fires
        /// back to the view that reported the page. Only the button state is recomputed.
        /// </summary>
        public void UpdateCurrentPage(int page)
        {
            currentPage = page;
            UpdateButton();
        }

        void UpdateButton()
        {
            // Pages 0 and 1 show the "continue" text and page 2 shows "lets_go". Any other value
            // leaves CanContinue and ButtonText as they were.
            switch (CurrentPage)
            {
                case 0:
                    CanContinue = IsFirstAccepted;
                    ButtonText = resourceService.GetText("continue");
                    break;
                case 1:
                    CanContinue = IsSecondAccepted;
                    ButtonText = resourceService.GetText("continue");
                    break;
                case 2:
                    CanContinue = IsThirdAccepted;
                    ButtonText = resourceService.GetText("lets_go");
                    break;
            }
        }

        public override void LoadUI() => UpdateButton();
    }
}
