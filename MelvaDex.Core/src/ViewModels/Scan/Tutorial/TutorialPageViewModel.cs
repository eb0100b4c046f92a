/*
 * Base for tutorial pages whose two texts depend only on a key that the subclass constructor
 * passes in. Setup calls LoadUI, which looks both texts up through IResourceService. The key is
 * readonly, so it cannot change during the object's life.
 */
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Scan.Tutorial
{
    /// <summary>
    /// One tutorial page: its texts are the keys "{key}_subtitle" and "{key}_description".
    /// </summary>
    public abstract class TutorialPageViewModel : DorrerioBaseViewModel
    {
        private string subtitle;
        public string Subtitle { get => subtitle; set { subtitle = value; RaisePropertyChanged(() => Subtitle); } }

        private string description;
        public string Description { get => description; set { description = value; RaisePropertyChanged(() => Description); } }

        private readonly IResourceService resourceService;
        private readonly string key;

        protected TutorialPageViewModel(IResourceService resourceService, string key)
        {
            this.resourceService = resourceService;
            this.key = key;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            // For the key "x" the lookups are "x_subtitle" and "x_description". A null key looks
            // up "_subtitle" and "_description", because string concatenation treats null as
            // empty.
            Subtitle = resourceService.GetText(key + "_subtitle");
            Description = resourceService.GetText(key + "_description");
        }
    }
}
