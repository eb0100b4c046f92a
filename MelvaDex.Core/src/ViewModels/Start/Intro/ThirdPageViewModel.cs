/*
 * Backs the last intro page, the attention notice. It loads its texts, can open a web page with
 * details, and toggles acceptance. A toggle first stores the choice via SetAttentionPref and then
 * sets CanContinue, whose setter broadcasts a ThirdPageAcceptedMessage. IntroPagerViewModel turns
 * that message into the gate for page 2, whose button reads "lets_go". On later starts,
 * LoadingViewModel requires this preference together with the data-protection one before it skips
 * the intro.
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
    public class ThirdPageViewModel : DorrerioBaseViewModel, IIntroPageViewModel
    {
        private readonly IMvxMessenger messenger;
        private readonly IPreferencesService preferencesService;
        private readonly IResourceService resourceService;
        private readonly IWebsiteService websiteService;

        /// <summary>
        /// Not read back from preferences, so a new instance starts unaccepted whatever was stored
        /// before.
        /// </summary>
        private bool canContinue = false;
        public bool CanContinue
        {
            get => canContinue;
            set
            {
                canContinue = value;
                RaisePropertyChanged(() => CanContinue);
                messenger.Publish(new ThirdPageAcceptedMessage(this, canContinue));
            }
        }

        private string attentionTitle;
        public string AttentionTitle
        {
            get => attentionTitle;
            set
            {
                attentionTitle = value;
                RaisePropertyChanged(() => AttentionTitle);
            }
        }

        private string attentionContent;
        public string AttentionContent
        {
            get => attentionContent;
            set
            {
                attentionContent = value;
                RaisePropertyChanged(() => AttentionContent);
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

        public ThirdPageViewModel(IMvxMessenger messenger, IPreferencesService preferencesService, IResourceService resourceService, IWebsiteService websiteService)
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

        private void ShowMore() => NavigateTo<DorrerioBaseWebViewModel, WebViewParameter>(CreateParameter("attention"));

        public ICommand AcceptedCommand => new MvxCommand(Accepted);

        /// <summary>
        /// Writes the negated current flag and then flips the flag, so the preference and the flag
        /// end up equal. Pressing twice from false stores true and then false, and sends messages
        /// with true and then false.
        /// </summary>
        private void Accepted()
        {
            preferencesService.SetAttentionPref(!CanContinue);
            CanContinue = !CanContinue;
        }

        /// <summary>
        /// Called once from Setup. The "more" and "accept" keys are the same ones the
        /// data-protection page uses.
        /// </summary>
        public override void LoadUI()
        {
            AttentionTitle = resourceService.GetText("attention_title");
            AttentionContent = resourceService.GetText("attention_content");
            More = resourceService.GetText("more");
            Accept = resourceService.GetText("accept");
        }

        /// <summary>
        /// ShowCloseIcon is always true; only the URL varies, looked up by key in the website
        /// service.
        /// </summary>
        private WebViewParameter CreateParameter(string key) => new WebViewParameter { Url = websiteService.GetUrl(key), ShowCloseIcon = true };
    }
}
