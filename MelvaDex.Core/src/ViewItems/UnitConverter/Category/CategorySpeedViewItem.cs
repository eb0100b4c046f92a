/*
 * Adds nothing to CategoryViewItem; its type alone marks the speed category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategorySpeedViewItem : CategoryViewItem
    {
    }
}
