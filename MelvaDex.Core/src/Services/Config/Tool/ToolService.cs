/*
 * Builds the tool tiles from the stored tool entries and wires each tile to its action: a web
 * page, calculator, unit converter, notes, spirit level or the device flashlight. Create stores
 * the entries with an Index taken from input order, and ReadAll sorts by that Index before turning
 * each entry into a tile. The flashlight tile is kept in a field so the toggle code can restyle it
 * in place. FlashOn holds the on/off state that the tile shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Resources;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.Navigation;
using MelvaDex.Core.Services.SpiritLevel;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Tools.Calculator;
using MelvaDex.Core.ViewModels.Tools.Notes;
using MelvaDex.Core.ViewModels.Tools.SpiritLevel;
using MelvaDex.Core.ViewModels.Tools.UnitConverter;

namespace MelvaDex.Core.Services.Config.Tool
{
    public class ToolService : DatabaseService<ToolModel>, IToolService
    {
        private readonly IResourceService resourceService;
        private readonly INavigationService navigationService;
        private readonly ISpiritLevelService spiritLevelService;
        /// <summary>
        /// Set only when ReadAll builds the flashlight tile. The flashlight methods write to it and
        /// need it set first.
        /// </summary>
        private ToolViewItem flashlightViewItem;
        
        public ToolService(IResourceService resourceService, INavigationService navigationService, ISpiritLevelService spiritLevelService)
        {
            this.resourceService = resourceService;
            this.navigationService = navigationService;
            this.spiritLevelService = spiritLevelService;
        }

        public MvxObservableCollection<ToolViewItem> ReadAll()
        {
            // Entries that CreateViewItem cannot map return null and are dropped, so there may be
            // fewer tiles than stored entries.
            return new MvxObservableCollection<ToolViewItem>(
                Read().OrderBy(m => m.Index)
                    .Select(CreateViewItem)
                    .Where(viewItem => viewItem != null)
            );
        }
        
        
        private bool FlashOn
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the base batch Create, this sets each Index to the entry's input position. For
        /// example, three models get Index 0, 1 and 2, and ReadAll lists them in that order. All
        /// entries are upserted in one write transaction.
        /// </summary>
        public void Create(IEnumerable<ToolModel> models)
        {
            var realm = GetInstance();
            realm.Write(() =>
            {
                for (var i = 0; i < models.Count(); i++)
                {
                    var model = models.ElementAt(i);
                    model.Index = i;
                    realm.Add(model, true);
                    Messenger.Publish(new Services.Messages.CreateMessage<ToolModel>(this, model));
                }
            });
        }
        
        private ToolViewItem CreateViewItem(ToolModel toolModel)
        {
            // A URL resource takes precedence over the id: any entry that has one becomes a
            // web-page tile. The URL is resolved now, for the current language, and captured by
            // the closure.
            if (!string.IsNullOrEmpty(toolModel.UrlResourceId))
            {
                var url = resourceService.GetText(toolModel.UrlResourceId);
                return ToolViewItemFactory.Create(
                    resourceService.GetText(toolModel.ResourceId),
                    toolModel.MediaId,
                    () => { navigationService.SingleNavigation<DorrerioWebViewModel, WebViewParameter>(CreateParameter(url)); });
            }

            var id = toolModel.Id;
            var title = resourceService.GetText(toolModel.ResourceId);
            // Known ids map to built-in tools. Any other id without a URL reaches the final return
            // and is left out.
            switch (id)
            {
                case "e75e86a7-ee57-4902-a440-b54e1dff235c":
                    flashlightViewItem = ToolViewItemFactory.Create(
                        resourceService.GetText("flashlight_on"),
                        toolModel.MediaId,
                        ToggleFlashlight);
                    // Every rebuild switches the torch off and applies the off styling, so FlashOn
                    // and the new tile agree from the start.
                    SetFlashLightOff();
                    return flashlightViewItem;
                case "443e6de9-a4ec-425c-b02e-4a01bff04d22":
                    return ToolViewItemFactory.Create(title, toolModel.MediaId, CheckNavigationTarget);
                case "d9687eb1-7559-41f8-bb3b-2360a01a04db":
                    return ToolViewItemFactory.Create(title, toolModel.MediaId, () => navigationService.SingleNavigation<CalculatorViewModel>());
                case "d196f8bc-323c-4322-8e19-7eba045abd7e":
                    return ToolViewItemFactory.Create(title, toolModel.MediaId, () => navigationService.SingleNavigation<UnitConverterViewModel>());
                case "7deda78b-8e07-4b66-9dec-7b9af57f20ff":
                    return ToolViewItemFactory.Create(title, toolModel.MediaId, () => navigationService.SingleNavigation<NotesViewModel, string>(toolModel.MediaId));
            }

            return null;
        }

        /// <summary>
        /// Opens the flat spirit level at Rotation0 when the spirit-level service says to start
        /// flat; otherwise opens the standard one.
        /// </summary>
        private void CheckNavigationTarget()
        {
            if (spiritLevelService.StartWithFlat())
            {
                navigationService.SingleNavigation<FlatSpiritLevelViewModel, DisplayRotation>(DisplayRotation.Rotation0);
                return;
            }
            
            navigationService.SingleNavigation<SpiritLevelViewModel>();
        }

        private WebViewParameter CreateParameter(string url)
        {
            return new WebViewParameter {Url = url, ShowHomeNavigation = true};
        }

        private void ToggleFlashlight()
        {
            FlashOn = !FlashOn;
            // Fire and forget; the tile changes before the hardware call, and a torch that fails
            // to turn on switches the tile back off.
            SetFlashLightAsync(FlashOn);
        }

        /// <summary>
        /// As async void, this cannot be awaited, and its exceptions are handled here. Only a
        /// failed switch-on is rolled back through SetFlashLightOff. A failed switch-off is just
        /// logged, which stops SetFlashLightOff, itself calling this with false, from looping.
        /// </summary>
        private async void SetFlashLightAsync(bool flashOn)
        {
            try
            {
                ChangeFlashlightViewItem(flashOn);
                if (flashOn)
                    await Flashlight.TurnOnAsync();
                else
                    await Flashlight.TurnOffAsync();
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                Console.WriteLine(fnsEx);
                if (flashOn)
                    SetFlashLightOff();
            }
            catch (PermissionException pEx)
            {
                Console.WriteLine(pEx);
                if (flashOn)
                    SetFlashLightOff();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (flashOn)
                    SetFlashLightOff();
            }
        }

        /// <summary>
        /// When on, the title shows the "flashlight_off" text, naming the next action, and C5 and
        /// C13 swap between title and icon.
        /// </summary>
        private void ChangeFlashlightViewItem(bool flashOn)
        {
            if (flashOn)
            {
                flashlightViewItem.Title = resourceService.GetText("flashlight_off");
                flashlightViewItem.TitleColor = Colors.C5;
                flashlightViewItem.TitleBackground = Colors.C13;
                flashlightViewItem.IconColor = Colors.C13;
                flashlightViewItem.IconBackground = Colors.C5;
            }
            else
            {
                flashlightViewItem.Title = resourceService.GetText("flashlight_on");
                flashlightViewItem.TitleColor = Colors.White;
                flashlightViewItem.TitleBackground = Colors.C5;
                flashlightViewItem.IconColor = Colors.C5;
                flashlightViewItem.IconBackground = Colors.C13;
            }
        }

        /// <summary>
        /// Resets the state first, so the next toggle turns the torch on. Then it restyles the tile
        /// and switches the hardware off.
        /// </summary>
        public void SetFlashLightOff()
        {
            FlashOn = false;
            SetFlashLightAsync(false);
        }

        public void ClearNavigation()
        {
            navigationService.Clear();
        }
    }
}
