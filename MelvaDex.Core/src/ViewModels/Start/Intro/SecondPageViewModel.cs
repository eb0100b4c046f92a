/*
 * Backs the intro's data-protection page. It loads its texts from the resource service, can open a
 * web page on the topic, and lets the user toggle acceptance. Each toggle stores the choice
 * through the preferences service and then broadcasts it as a SecondPageAcceptedMessage, which
 * IntroPagerViewModel uses to allow continuing past page 1. LoadingViewModel later reads the
 * stored preference when deciding whether the intro runs again.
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
    public class SecondPageViewModel : DorrerioBaseViewModel, IIntroPageViewModel
    {
        private readonly IMvxMessenger messenger;
        private readonly IPreferencesService preferencesService;
        private readonly IResourceService resourceService;
        private readonly IWebsiteService websiteService;

        /// <summary>
        /// Starts false on every new instance and is not loaded from the stored preference.
        /// </summary>
        private bool canContinue = false;
        public bool CanContinue
        {
            get => canContinue;
            set
            {
                canContinue = value;
                // Bindings are notified first, then the message is published; this happens on
                // every assignment.
                RaisePropertyChanged(() => CanContinue);
                messenger.Publish(new SecondPageAcceptedMessage(this, canContinue));
            }
        }

        private string dsgvoTitle;
        public string DSGVOTitle
        {
            get => dsgvoTitle;
            set
            {
                dsgvoTitle = value;
                RaisePropertyChanged(() => DSGVOTitle);
            }
        }

        private string dsgvoContent;
        public string DSGVOContent
        {
            get => dsgvoContent;
            set
            {
                dsgvoContent = value;
                RaisePropertyChanged(() => DSGVOContent);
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

        private string accept;
        public string Accept
        {
            get => accept;
            set
            {
                accept = value;
                RaisePropertyChanged(() => Accept);
            }
        }

        public SecondPageViewModel(IMvxMessenger messenger, IPreferencesService preferencesService, IResourceService resourceService, IWebsiteService websiteService)
        {
            this.messenger = messenger;
            this.preferencesService = preferencesService;
            this.resourceService = resourceService;
            this.websiteService = websiteService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public ICommand ShowMoreCommand => new MvxCommand(ShowMore);

        /// <summary>
        /// Opens the web view at the URL the website service returns for "data_protection", with
        /// the close icon shown.
        /// </summary>
        private void ShowMore() => NavigateTo<DorrerioBaseWebViewModel, WebViewParameter>(CreateParameter("data_protection"));

        public ICommand AcceptedCommand => new MvxCommand(Accepted);

        /// <summary>
        /// Toggles acceptance. The preference first receives the negated current value, and then
        /// the flag flips to match. For example, with CanContinue false, SetDSGVOPref(true) runs,
        /// CanContinue becomes true, and a message with IsAccepted true reaches the pager.
        /// </summary>
        private void Accepted()
        {
            preferencesService.SetDSGVOPref(!CanContinue);
            CanContinue = !CanContinue;
        }

        public override void LoadUI()
        {
            DSGVOTitle = resourceService.GetText("dsgvo_title");
            DSGVOContent = resourceService.GetText("dsgvo_content");
            More = resourceService.GetText("more");
            Accept = resourceService.GetText("accept");
        }

        private WebViewParameter CreateParameter(string key) => new WebViewParameter { Url = websiteService.GetUrl(key), ShowCloseIcon = true };
    }
}
