/*
 * Reads the first stored mass category record through the inherited database access and maps it to
 * a view item.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryMassService
{
    public class CategoryMassService : DatabaseService<CategoryMassModel>, ICategoryMassService
    {
        public CategoryMassViewItem ReadFirst()
        {
            // First throws if no record exists, so a record must be stored before any call reaches
            // here.
            return CategoryMassViewItemFactory.Create(GetInstance().All<CategoryMassModel>().First());
        }
    }
}
