/*
 * Root of the unit converter configuration. Each snake_case "category_*" JSON key maps through
 * Newtonsoft to one of nine category models, from length to water hardness. The
 * Category*ViewItemFactory classes turn each model into a view item with its units.
 */
using Newtonsoft.Json;
using MelvaDex.Core.Models.UnitConverter.Category;

namespace MelvaDex.Core.DTOs
{
    public class UnitConverterDTO
    {
        /// <summary>
        /// Each JsonProperty name must match its configuration key exactly; Newtonsoft leaves the
        /// property null when the key is missing.
        /// </summary>
        [JsonProperty("category_length")]
        public CategoryLengthModel CategoryLength { get; set; }

        [JsonProperty("category_mass")]
        public CategoryMassModel CategoryMass { get; set; }

        [JsonProperty("category_temperature")]
        public CategoryTemperatureModel CategoryTemperature { get; set; }

        [JsonProperty("category_pressure")]
        public CategoryPressureModel CategoryPressure { get; set; }

        [JsonProperty("category_angle")]
        public CategoryAngleModel CategoryAngle { get; set; }

        [JsonProperty("category_area")]
        public CategoryAreaModel CategoryArea { get; set; }

        [JsonProperty("category_volume")]
        public CategoryVolumeModel CategoryVolume { get; set; }

        [JsonProperty("category_speed")]
        public CategorySpeedModel CategorySpeed { get; set; }

        [JsonProperty("category_water_hardness")]
        public CategoryWaterHardnessModel CategoryWaterHardness { get; set; }
    }
}
