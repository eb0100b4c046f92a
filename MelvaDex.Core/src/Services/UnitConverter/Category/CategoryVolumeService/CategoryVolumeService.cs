/*
 * Fetches the first stored volume category record from the inherited database instance and
 * converts it into a view item through its factory.
 */
using System.Linq;
using MelvaDex.Core.Factories.UnitConverter.Category;
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryVolumeService
{
    public class CategoryVolumeService : DatabaseService<CategoryVolumeModel>, ICategoryVolumeService
    {
        public CategoryVolumeViewItem ReadFirst()
        {
            // An empty table makes First throw, so a record must be stored before ReadFirst is
            // called.
            return CategoryVolumeViewItemFactory.Create(GetInstance().All<CategoryVolumeModel>().First());
        }
    }
}
