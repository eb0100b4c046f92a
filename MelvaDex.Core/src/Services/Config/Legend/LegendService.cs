/*
 * Provides legend entries, either looked up by id or listed as view items. Each view item's label
 * text is resolved through the resource service for the selected language.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Legend
{
    public class LegendService : DatabaseService<LegendModel>, ILegendService
    {
        private readonly IResourceService resourceService;
        
        public LegendService(IResourceService resourceService)
        {
            this.resourceService = resourceService;
        }
        
        public string GetMediaIdById(string id)
        {
            // Read returns null for an unknown id, so the property access below throws.
            // GetColorById behaves the same way.
            var model = Read(id);
            return model.MediaId;
        }

        public string GetColorById(string id)
        {
            var model = Read(id);
            return model.Color;
        }

        public MvxObservableCollection<LegendViewItem> ReadAll()
        {
            // Each label goes through GetText. A missing resource key therefore shows an error
            // dialog and becomes the key in brackets.
            return new MvxObservableCollection<LegendViewItem>(Read().Select(item =>
                LegendViewItemFactory.Create(
                    item.Id,
                    item.Color,
                    resourceService.GetText(item.ResourceId),
                    item.MediaId)
            ));
        }
    }
}
