/*
 * Copies a water-hardness unit's ResourceId, Value and IsBase flag into a list item for the unit
 * converter, one item per unit.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class WaterHardnessViewItemFactory
    {
        public static WaterHardnessViewItem Create(WaterHardnessModel waterHardnessModel)
        {
            return new WaterHardnessViewItem
            {
                ResourceId = waterHardnessModel.ResourceId,
                Value = waterHardnessModel.Value,
                IsBase = waterHardnessModel.IsBase
            };
        }
    }
}
