/*
 * Pulls the first stored length category record from the database instance the base class supplies
 * and turns it into a view item.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryLengthService
{
    public class CategoryLengthService : DatabaseService<CategoryLengthModel>, ICategoryLengthService
    {
        public CategoryLengthViewItem ReadFirst()
        {
            // An empty table makes First throw, so at least one record must already be stored.
            return CategoryLengthViewItemFactory.Create(GetInstance().All<CategoryLengthModel>().First());
        }
    }
}
