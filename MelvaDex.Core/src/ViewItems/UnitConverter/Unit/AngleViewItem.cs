/*
 * Adds nothing to UnitViewItem; its type alone marks an angle unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class AngleViewItem : UnitViewItem
    {
    }
}
