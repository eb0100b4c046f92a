/*
 * Shows the welcome screen. Setup fills the title and button text from the resource service, and
 * the start-tour command opens IntroPagerViewModel.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Core.ViewModels.Start.Intro;

namespace MelvaDex.Core.ViewModels.Start
{
    public class WelcomeViewModel : DorrerioBaseViewModel
    {
        private string welcomeText;
        public string WelcomeText
        {
            get => welcomeText;
            set
            {
                welcomeText = value;
                RaisePropertyChanged(() => WelcomeText);
            }
        }

        private string continueText;
        public string ContinueText
        {
            get => continueText;
            set
            {
                continueText = value;
                RaisePropertyChanged(() => ContinueText);
            }
        }

        private readonly IResourceService resourceService;

        public WelcomeViewModel(IResourceService resourceService)
        {
            this.resourceService = resourceService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        /// <summary>
        /// A new command is built on every read of this property.
        /// </summary>
        public ICommand StartTourCommand => new MvxCommand(() => NavigateTo<IntroPagerViewModel>());

        /// <summary>
        /// Each call rereads "welcome_title" and "start_tour" and raises change notifications for
        /// both properties, so it can refresh the texts later.
        /// </summary>
        public override void LoadUI()
        {
            WelcomeText = resourceService.GetText("welcome_title");
            ContinueText = resourceService.GetText("start_tour");
        }
    }
}
