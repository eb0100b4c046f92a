/*
 * Adds nothing to UnitViewItem; its type alone marks an area unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class AreaViewItem : UnitViewItem
    {
    }
}
