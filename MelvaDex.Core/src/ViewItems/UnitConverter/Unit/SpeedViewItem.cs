/*
 * Adds nothing to UnitViewItem; its type alone marks a speed unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class SpeedViewItem : UnitViewItem
    {
    }
}
