/*
 * Adds nothing to CategoryViewItem; its type alone marks the volume category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryVolumeViewItem : CategoryViewItem
    {
    }
}
