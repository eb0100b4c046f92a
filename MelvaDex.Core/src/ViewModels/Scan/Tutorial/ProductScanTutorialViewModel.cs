using MelvaDex.Core.Services.Config.Resource;

namespace MelvaDex.Core.ViewModels.Scan.Tutorial
{
    /// <summary>
    /// Tutorial page: How the product scan works.
    /// </summary>
    public class ProductScanTutorialViewModel : TutorialPageViewModel
    {
        public ProductScanTutorialViewModel(IResourceService resourceService) : base(resourceService, "tutorial_product_scan")
        {
        }
    }
}
