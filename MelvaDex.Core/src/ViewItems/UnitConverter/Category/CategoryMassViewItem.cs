/*
 * Adds nothing to CategoryViewItem; its type alone marks the mass category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryMassViewItem : CategoryViewItem
    {
    }
}
