/*
 * Adds nothing to CategoryViewItem; its type alone marks the area category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryAreaViewItem : CategoryViewItem
    {
    }
}
