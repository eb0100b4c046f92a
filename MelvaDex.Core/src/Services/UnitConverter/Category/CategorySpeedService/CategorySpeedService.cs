/*
 * Loads the first stored speed category record from the inherited database instance and hands it
 * to the factory for a view item.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategorySpeedService
{
    public class CategorySpeedService : DatabaseService<CategorySpeedModel>, ICategorySpeedService
    {
        public CategorySpeedViewItem ReadFirst()
        {
            // First throws on an empty table, so a record must be stored before this runs.
            return CategorySpeedViewItemFactory.Create(GetInstance().All<CategorySpeedModel>().First());
        }
    }
}
