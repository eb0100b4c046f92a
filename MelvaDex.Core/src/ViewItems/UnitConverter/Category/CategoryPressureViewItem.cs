/*
 * Adds nothing to CategoryViewItem; its type alone marks the pressure category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryPressureViewItem : CategoryViewItem
    {
    }
}
