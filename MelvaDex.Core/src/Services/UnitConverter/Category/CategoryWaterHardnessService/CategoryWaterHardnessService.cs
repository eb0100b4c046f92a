/*
 * Loads the first stored water hardness category record through the base class's database instance
 * and lets its factory turn it into a view item.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryWaterHardnessService
{
    public class CategoryWaterHardnessService : DatabaseService<CategoryWaterHardnessModel>, ICategoryWaterHardnessService
    {
        public CategoryWaterHardnessViewItem ReadFirst()
        {
            // First throws when no record is stored, so the table must hold at least one entry
            // before this call.
            return CategoryWaterHardnessViewItemFactory.Create(GetInstance().All<CategoryWaterHardnessModel>().First());
        }
    }
}
