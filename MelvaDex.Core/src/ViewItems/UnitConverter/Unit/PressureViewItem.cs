/*
 * Adds nothing to UnitViewItem; its type alone marks a pressure unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class PressureViewItem : UnitViewItem
    {
    }
}
