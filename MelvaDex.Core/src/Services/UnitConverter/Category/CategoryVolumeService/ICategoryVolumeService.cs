/*
 * Extends the CategoryVolumeModel database service with ReadFirst, which returns one
 * CategoryVolumeViewItem rather than a collection.
 */
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryVolumeService
{
    public interface ICategoryVolumeService : IDatabaseService<CategoryVolumeModel>
    {
        CategoryVolumeViewItem ReadFirst();
    }
}
