/*
 * Reads the first stored temperature category record through the database instance inherited from
 * the base class and builds a view item from it.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryTemperatureService
{
    public class CategoryTemperatureService : DatabaseService<CategoryTemperatureModel>, ICategoryTemperatureService
    {
        public CategoryTemperatureViewItem ReadFirst()
        {
            // First throws when nothing is stored, so at least one record must already exist for
            // this call to succeed.
            return CategoryTemperatureViewItemFactory.Create(GetInstance().All<CategoryTemperatureModel>().First());
        }
    }
}
