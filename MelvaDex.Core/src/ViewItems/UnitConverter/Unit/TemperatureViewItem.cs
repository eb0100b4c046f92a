/*
 * Adds nothing to UnitViewItem; its type alone marks a temperature unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class TemperatureViewItem : UnitViewItem
    {
    }
}
