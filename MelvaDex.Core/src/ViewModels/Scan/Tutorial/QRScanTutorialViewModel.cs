using MelvaDex.Core.Services.Config.Resource;

namespace MelvaDex.Core.ViewModels.Scan.Tutorial
{
    /// <summary>
    /// Tutorial page: How the code scan works.
    /// </summary>
    public class QRScanTutorialViewModel : TutorialPageViewModel
    {
        public QRScanTutorialViewModel(IResourceService resourceService) : base(resourceService, "tutorial_qr_scan")
        {
        }
    }
}
