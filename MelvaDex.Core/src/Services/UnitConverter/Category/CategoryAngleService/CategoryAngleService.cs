/*
 * Reads the first stored angle category record through the inherited database access and wraps it
 * in a view item for display.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryAngleService
{
    public class CategoryAngleService : DatabaseService<CategoryAngleModel>, ICategoryAngleService
    {
        public CategoryAngleViewItem ReadFirst()
        {
            // First throws when the store holds no records, so at least one must exist before this
            // is called.
            return CategoryAngleViewItemFactory.Create(GetInstance().All<CategoryAngleModel>().First());
        }
    }
}
