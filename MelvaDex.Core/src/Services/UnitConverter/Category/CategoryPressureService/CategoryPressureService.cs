/*
 * Fetches the first stored pressure category record from the base class's database instance and
 * converts it into a view item via its factory.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryPressureService
{
    public class CategoryPressureService : DatabaseService<CategoryPressureModel>, ICategoryPressureService
    {
        public CategoryPressureViewItem ReadFirst()
        {
            // With no stored records First throws instead of returning null, so callers get no
            // empty result.
            return CategoryPressureViewItemFactory.Create(GetInstance().All<CategoryPressureModel>().First());
        }
    }
}
