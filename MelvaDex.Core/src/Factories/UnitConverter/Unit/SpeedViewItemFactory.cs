/*
 * Copies a speed unit's ResourceId, Value and IsBase flag into a list item for the unit converter.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class SpeedViewItemFactory
    {
        public static SpeedViewItem Create(SpeedModel speedModel)
        {
            return new SpeedViewItem
            {
                ResourceId = speedModel.ResourceId,
                Value = speedModel.Value,
                IsBase = speedModel.IsBase
            };
        }
    }
}
