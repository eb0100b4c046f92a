/*
 * Backs the first intro page. It fills its title, body and "more" label from the resource service,
 * and it can open a web page for further reading. Its CanContinue flag is broadcast over the
 * messenger as a FirstPageAcceptedMessage, which IntroPagerViewModel uses to decide whether the
 * pager may move on. Nothing in this class sets CanContinue, so it stays false unless other code
 * writes it. Meanwhile the pager starts with this page already counted as accepted.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MelvaDex.Core.Messages;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Config.Website;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Start.Intro
{
    public class FirstPageViewModel : DorrerioBaseViewModel, IIntroPageViewModel
    {
        private readonly IMvxMessenger messenger;
        private readonly IResourceService resourceService;
        private readonly IWebsiteService websiteService;

        private bool canContinue = false;
        public bool CanContinue
        {
            get => canContinue;
            // Every assignment publishes a message after notifying bindings, even when the value
            // is unchanged, so the pager's IsFirstAccepted follows this flag.
            set
            {
                canContinue = value;
                RaisePropertyChanged(() => CanContinue);
                messenger.Publish(new FirstPageAcceptedMessage(this, canContinue));
            }
        }

        private string possibilitiesTitle;
        public string PossibilitiesTitle
        {
            get => possibilitiesTitle;
            set
            {
                possibilitiesTitle = value;
                RaisePropertyChanged(() => PossibilitiesTitle);
            }
        }

        private string possibilitiesContent;
        public string PossibilitiesContent
        {
            get => possibilitiesContent;
            set
            {
                possibilitiesContent = value;
                RaisePropertyChanged(() => PossibilitiesContent);
            }
        }

        private string more;
        public string More
        {
            get => more;
            set
            {
                more = value;
                RaisePropertyChanged(() => More);
            }
        }

        public FirstPageViewModel(IMvxMessenger messenger, IResourceService resourceService, IWebsiteService websiteService)
        {
            this.messenger = messenger;
            this.resourceService = resourceService;
            this.websiteService = websiteService;
        }

        public ICommand ShowMoreCommand => new MvxCommand(ShowMore);

        /// <summary>
        /// Opens the web view at the URL that the website service maps to "possibilities".
        /// CreateParameter also sets ShowCloseIcon.
        /// </summary>
        private void ShowMore() => NavigateTo<DorrerioBaseWebViewModel, WebViewParameter>(CreateParameter("possibilities"));

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        /// <summary>
        /// Also called from Setup. Each call rereads all three keys, so calling it again picks up
        /// whatever the resource service now returns for them.
        /// </summary>
        public override void LoadUI()
        {
            PossibilitiesTitle = resourceService.GetText("possibilities_title");
            PossibilitiesContent = resourceService.GetText("possibilities_content");
            More = resourceService.GetText("more");
        }

        private WebViewParameter CreateParameter(string key) => new WebViewParameter { Url = websiteService.GetUrl(key), ShowCloseIcon = true };
    }
}
