/*
 * Copies a volume unit's ResourceId, Value and IsBase flag into a list item for the unit
 * converter, one item per unit.
 */
using MelvaDex.Core.Models.UnitConverter.Unit;
using MelvaDex.Core.ViewItems.UnitConverter.Unit;

namespace MelvaDex.Core.Factories.UnitConverter.Unit
{
    public class VolumeViewItemFactory
    {
        public static VolumeViewItem Create(VolumeModel volumeModel)
        {
            return new VolumeViewItem
            {
                ResourceId = volumeModel.ResourceId,
                Value = volumeModel.Value,
                IsBase = volumeModel.IsBase
            };
        }
    }
}
