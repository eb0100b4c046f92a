/*
 * Adds nothing to UnitViewItem; its type alone marks a volume unit.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Unit
{
    public class VolumeViewItem : UnitViewItem
    {
    }
}
