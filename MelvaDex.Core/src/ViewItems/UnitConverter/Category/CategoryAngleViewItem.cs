/*
 * Adds nothing to CategoryViewItem; its type alone marks the angle category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryAngleViewItem : CategoryViewItem
    {
    }
}
