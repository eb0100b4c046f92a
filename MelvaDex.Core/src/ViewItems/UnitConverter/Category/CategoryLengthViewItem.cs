/*
 * Adds nothing to CategoryViewItem; its type alone marks the length category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryLengthViewItem : CategoryViewItem
    {
    }
}
