/*
 * Adds nothing to CategoryViewItem; its type alone marks the water hardness category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryWaterHardnessViewItem : CategoryViewItem
    {
    }
}
