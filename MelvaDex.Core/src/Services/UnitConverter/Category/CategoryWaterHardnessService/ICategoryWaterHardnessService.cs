/*
 * Extends the CategoryWaterHardnessModel database service with ReadFirst, which returns one
 * CategoryWaterHardnessViewItem rather than a collection.
 */
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryWaterHardnessService
{
    public interface ICategoryWaterHardnessService : IDatabaseService<CategoryWaterHardnessModel>
    {
        CategoryWaterHardnessViewItem ReadFirst();
    }
}
