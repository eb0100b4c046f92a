/*
 * Fetches the first stored area category record from the inherited database instance and converts
 * it into a view item.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryAreaService
{
    public class CategoryAreaService : DatabaseService<CategoryAreaModel>, ICategoryAreaService
    {
        public CategoryAreaViewItem ReadFirst()
        {
            // First throws on an empty table, so a record must already be stored before ReadFirst
            // runs.
            return CategoryAreaViewItemFactory.Create(GetInstance().All<CategoryAreaModel>().First());
        }
    }
}
