/*
 * Extends the CategorySpeedModel database service with ReadFirst, which returns one
 * CategorySpeedViewItem rather than a collection.
 */
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategorySpeedService
{
    public interface ICategorySpeedService : IDatabaseService<CategorySpeedModel>
    {
        CategorySpeedViewItem ReadFirst();
    }
}
