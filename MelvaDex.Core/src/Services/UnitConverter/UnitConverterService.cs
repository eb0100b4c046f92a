/*
 * Supplies the unit converter's list data and conversion factors from nine category services and
 * nine unit services, all injected and held read-only. ReadCategories takes the first record of
 * each category service and turns its resource id into a view item labelled with text from the
 * resource service. ReadCategoryUnits maps a category id string to one unit service and turns that
 * service's whole unit list into view items the same way. ReadUnitValue uses the same category
 * strings to pick a unit service and returns the Value of the one unit whose resource id matches.
 * The class keeps no state beyond its injected services, so its methods can be called in any
 * order.
 */
using MvvmCross.ViewModels;
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryAngleService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryAreaService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryLengthService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryMassService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryPressureService;
using MelvaDex.Core.Services.UnitConverter.Category.CategorySpeedService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryTemperatureService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryVolumeService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryWaterHardnessService;
using MelvaDex.Core.Services.UnitConverter.Unit.AngleService;
using MelvaDex.Core.Services.UnitConverter.Unit.AreaService;
using MelvaDex.Core.Services.UnitConverter.Unit.LengthService;
using MelvaDex.Core.Services.UnitConverter.Unit.MassService;
using MelvaDex.Core.Services.UnitConverter.Unit.PressureService;
using MelvaDex.Core.Services.UnitConverter.Unit.SpeedService;
using MelvaDex.Core.Services.UnitConverter.Unit.TemperatureService;
using MelvaDex.Core.Services.UnitConverter.Unit.VolumeService;
using MelvaDex.Core.Services.UnitConverter.Unit.WaterHardnessService;
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Services.UnitConverter
{
    /// <summary>
    /// Lists the converter categories and their units, and looks up a unit's factor by category and
    /// unit resource id.
    /// </summary>
    public class UnitConverterService : IUnitConverterService
    {
        /// <summary>
        /// Supplies the display text for every category and unit id; it is the only dependency used
        /// when building both the category list and the unit lists.
        /// </summary>
        private readonly IResourceService resourceService;
        /// <summary>
        /// Category services are read only through ReadFirst, and only for the ResourceId of that
        /// first record; each one yields exactly one entry in the category list.
        /// </summary>
        private readonly ICategoryAngleService categoryAngleService;
        private readonly ICategoryAreaService categoryAreaService;
        private readonly ICategoryLengthService categoryLengthService;
        private readonly ICategoryMassService categoryMassService;
        private readonly ICategoryPressureService categoryPressureService;
        private readonly ICategorySpeedService categorySpeedService;
        private readonly ICategoryTemperatureService categoryTemperatureService;
        private readonly ICategoryVolumeService categoryVolumeService;
        private readonly ICategoryWaterHardnessService categoryWaterHardnessService;
        /// <summary>
        /// Unit services are read only through ReadAll, both to list a category's units and to find
        /// one unit's factor, so the same service backs ReadCategoryUnits and ReadUnitValue for its
        /// category.
        /// </summary>
        private readonly IAngleService angleService;
        private readonly IAreaService areaService;
        private readonly ILengthService lengthService;
        private readonly IMassService massService;
        private readonly IPressureService pressureService;
        private readonly ISpeedService speedService;
        private readonly ITemperatureService temperatureService;
        private readonly IVolumeService volumeService;
        private readonly IWaterHardnessService waterHardnessService;

        /// <summary>
        /// Stores each dependency as given, with no checks, so a null service only shows up when a
        /// method first uses it.
        /// </summary>
        public UnitConverterService(
            IResourceService resourceService,
            ICategoryAngleService categoryAngleService,
            ICategoryAreaService categoryAreaService,
            ICategoryLengthService categoryLengthService,
            ICategoryMassService categoryMassService,
            ICategoryPressureService categoryPressureService,
            ICategorySpeedService categorySpeedService,
            ICategoryTemperatureService categoryTemperatureService,
            ICategoryVolumeService categoryVolumeService,
            ICategoryWaterHardnessService categoryWaterHardnessService,
            IAngleService angleService,
            IAreaService areaService,
            ILengthService lengthService,
            IMassService massService,
            IPressureService pressureService,
            ISpeedService speedService,
            ITemperatureService temperatureService,
            IVolumeService volumeService,
            IWaterHardnessService waterHardnessService)
        {
            this.resourceService = resourceService;
            this.categoryAngleService = categoryAngleService;
            this.categoryAreaService = categoryAreaService;
            this.categoryLengthService = categoryLengthService;
            this.categoryMassService = categoryMassService;
            this.categoryPressureService = categoryPressureService;
            this.categorySpeedService = categorySpeedService;
            this.categoryTemperatureService = categoryTemperatureService;
            this.categoryVolumeService = categoryVolumeService;
            this.categoryWaterHardnessService = categoryWaterHardnessService;
            this.angleService = angleService;
            this.areaService = areaService;
            this.lengthService = lengthService;
            this.massService = massService;
            this.pressureService = pressureService;
            this.speedService = speedService;
            this.temperatureService = temperatureService;
            this.volumeService = volumeService;
            this.waterHardnessService = waterHardnessService;
        }

        /// <summary>
        /// The order here is the order shown to the user; each category service must hold at least
        /// one record, or ReadFirst is dereferenced for its ResourceId.
        /// </summary>
        public MvxObservableCollection<UnitConverterViewItem> ReadCategories()
        {
            // Each call makes nine ReadFirst calls and nine text lookups and builds a new
            // collection, so a caller holding a collection from an earlier call sees no change
            // when this method is called again.
            return new MvxObservableCollection<UnitConverterViewItem>
            {
                CreateUnitConverterViewItem(categoryLengthService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryTemperatureService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryMassService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryPressureService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryAngleService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryAreaService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryVolumeService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categorySpeedService.ReadFirst().ResourceId),
                CreateUnitConverterViewItem(categoryWaterHardnessService.ReadFirst().ResourceId)
            };
        }

        /// <summary>
        /// Returns null for a category id not matched below, so callers must handle null.
        /// </summary>
        public MvxObservableCollection<UnitConverterViewItem> ReadCategoryUnits(string categoryResourceId)
        {
            // Starts as null and stays null unless a case below assigns it, because the switch has
            // no default branch.
            MvxObservableCollection<UnitConverterViewItem> unitConverterViewItems = null;
            // These keys must match the category resource ids returned by ReadCategories; a
            // category added there needs a case here and in ReadUnitValue.
            switch (categoryResourceId)
            {
                // The switch compares whole strings exactly and case-sensitively, so "Length" or "
                // length" fall through to null just like an unknown id. A null category id also
                // matches no case and returns null.
                case "angle":
                    unitConverterViewItems = CreateUnitConverterViewItems(angleService.ReadAll());
                    break;
                case "area":
                    unitConverterViewItems = CreateUnitConverterViewItems(areaService.ReadAll());
                    break;
                case "length":
                    unitConverterViewItems = CreateUnitConverterViewItems(lengthService.ReadAll());
                    break;
                case "mass":
                    unitConverterViewItems = CreateUnitConverterViewItems(massService.ReadAll());
                    break;
                case "pressure":
                    unitConverterViewItems = CreateUnitConverterViewItems(pressureService.ReadAll());
                    break;
                case "speed":
                    unitConverterViewItems = CreateUnitConverterViewItems(speedService.ReadAll());
                    break;
                case "temperature":
                    unitConverterViewItems = CreateUnitConverterViewItems(temperatureService.ReadAll());
                    break;
                case "volume":
                    unitConverterViewItems = CreateUnitConverterViewItems(volumeService.ReadAll());
                    break;
                case "water_hardness":
                    unitConverterViewItems = CreateUnitConverterViewItems(waterHardnessService.ReadAll());
                    break;
            }
            // Each matched case builds a fresh collection from the unit service's current list.
            // For example, a category whose service returns three units gives three view items in
            // the same order.
            return unitConverterViewItems;
        }

        /// <summary>
        /// Label text comes from the resource service under the same id, so every unit and category
        /// id needs a text entry.
        /// </summary>
        private UnitConverterViewItem CreateUnitConverterViewItem
            (string resourceId) => UnitConverterViewitemFactory.Create(resourceId, resourceService.GetText(resourceId));

        /// <summary>
        /// Keeps the unit order given by the unit service.
        /// </summary>
        private MvxObservableCollection<UnitConverterViewItem> CreateUnitConverterViewItems
            (MvxObservableCollection<UnitViewItem> unitViewItems)
        {
            // Select turns each unit's ResourceId into a new view item, and ToList materialises
            // them before the collection is built. An empty unit list therefore gives an empty
            // collection rather than null, while a null list makes Select throw
            // ArgumentNullException.
            return new MvxObservableCollection<UnitConverterViewItem>
                (unitViewItems.Select(item => CreateUnitConverterViewItem(item.ResourceId)).ToList());
        }

        /// <summary>
        /// Returns 0.0 for an unknown category, which callers cannot tell apart from a stored
        /// factor of zero.
        /// </summary>
        public double ReadUnitValue(string categoryResourceId, string unitResourceId)
        {
            // Left at 0.0 when no case below matches, including a null category id.
            double value = 0.0D;

            // Single throws if the unit id is missing from the category or appears in it more than
            // once, so unit resource ids must be unique within each category.
            switch (categoryResourceId)
            {
                // Worked trace: for "angle" and a unit id that occurs once in angleService's list,
                // Single returns that item and value takes its Value. Any other count throws
                // InvalidOperationException out of this method before value is set. A null unit id
                // is compared with == like any other id, so it matches only an item whose
                // ResourceId is null.
                case "angle":
                    // ReadAll rebuilds the whole unit list on every lookup.
                    value = angleService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "area":
                    value = areaService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "length":
                    value = lengthService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "mass":
                    value = massService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "pressure":
                    value = pressureService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "speed":
                    value = speedService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "temperature":
                    value = temperatureService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "volume":
                    value = volumeService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
                case "water_hardness":
                    // Uses the same single-match lookup as the other cases, so the uniqueness rule
                    // applies to water hardness units as well.
                    value = waterHardnessService.ReadAll().Single(item => item.ResourceId == unitResourceId).Value;
                    break;
            }

            // Returns one stored factor and converts nothing itself; turning two factors into a
            // converted amount is done outside this class.
            return value;
        }
    }
}
