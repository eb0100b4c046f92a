/*
 * Copies an angle unit's ResourceId, Value and IsBase flag into a list item for the unit
 * converter.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class AngleViewItemFactory
    {
        public static AngleViewItem Create(AngleModel angleModel)
        {
            return new AngleViewItem
            {
                ResourceId = angleModel.ResourceId,
                Value = angleModel.Value,
                IsBase = angleModel.IsBase
            };
        }
    }
}
