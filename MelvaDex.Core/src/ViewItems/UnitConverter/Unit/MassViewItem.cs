/*
 * Adds nothing to UnitViewItem; its type alone marks a mass unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class MassViewItem : UnitViewItem
    {
    }
}
