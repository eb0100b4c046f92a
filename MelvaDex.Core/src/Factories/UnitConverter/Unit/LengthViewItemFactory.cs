/*
 * Copies a length unit's ResourceId, Value and IsBase flag into a list item for the unit
 * converter.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class LengthViewItemFactory
    {
        public static LengthViewItem Create(LengthModel lengthModel)
        {
            return new LengthViewItem
            {
                ResourceId = lengthModel.ResourceId,
                Value = lengthModel.Value,
                IsBase = lengthModel.IsBase
            };
        }
    }
}
