/*
 * Copies a temperature unit's ResourceId, Value and IsBase flag into a list item for the unit
 * converter, one item per unit.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class TemperatureViewItemFactory
    {
        public static TemperatureViewItem Create(TemperatureModel temperatureModel)
        {
            return new TemperatureViewItem
            {
                ResourceId = temperatureModel.ResourceId,
                Value = temperatureModel.Value,
                IsBase = temperatureModel.IsBase
            };
        }
    }
}
