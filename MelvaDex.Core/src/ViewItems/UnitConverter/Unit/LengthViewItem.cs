/*
 * Adds nothing to UnitViewItem; its type alone marks a length unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class LengthViewItem : UnitViewItem
    {
    }
}
