/*
 * Copies a mass unit's ResourceId, Value and IsBase flag into a list item for the unit converter.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class MassViewItemFactory
    {
        public static MassViewItem Create(MassModel massModel)
        {
            return new MassViewItem
            {
                ResourceId = massModel.ResourceId,
                Value = massModel.Value,
                IsBase = massModel.IsBase
            };
        }
    }
}
