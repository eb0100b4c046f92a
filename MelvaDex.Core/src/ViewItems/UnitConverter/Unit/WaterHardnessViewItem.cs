/*
 * Adds nothing to UnitViewItem; its type alone marks a water hardness unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class WaterHardnessViewItem : UnitViewItem
    {
    }
}
