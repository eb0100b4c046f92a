/*
 * Copies an area unit's ResourceId, Value and IsBase flag into a list item for the unit converter.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class AreaViewItemFactory
    {
        public static AreaViewItem Create(AreaModel areaModel)
        {
            return new AreaViewItem
            {
                ResourceId = areaModel.ResourceId,
                Value = areaModel.Value,
                IsBase = areaModel.IsBase
            };
        }
    }
}
