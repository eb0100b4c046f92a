/*
 * Copies a pressure unit's ResourceId, Value and IsBase flag into a list item for the unit
 * converter.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class PressureViewItemFactory
    {
        public static PressureViewItem Create(PressureModel pressureModel)
        {
            return new PressureViewItem
            {
                ResourceId = pressureModel.ResourceId,
                Value = pressureModel.Value,
                IsBase = pressureModel.IsBase
            };
        }
    }
}
