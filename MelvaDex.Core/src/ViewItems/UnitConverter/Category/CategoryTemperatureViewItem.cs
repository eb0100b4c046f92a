/*
 * Adds nothing to CategoryViewItem; its type alone marks the temperature category.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    public class CategoryTemperatureViewItem : CategoryViewItem
    {
    }
}
