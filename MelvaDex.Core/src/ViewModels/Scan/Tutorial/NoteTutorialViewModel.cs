using MelvaDex.Core.Services.Config.Resource;

namespace MelvaDex.Core.ViewModels.Scan.Tutorial
{
    /// <summary>
    /// Tutorial page: Hints for a good photo.
    /// </summary>
    public class NoteTutorialViewModel : TutorialPageViewModel
    {
        public NoteTutorialViewModel(IResourceService resourceService) : base(resourceService, "tutorial_note")
        {
        }
    }
}
