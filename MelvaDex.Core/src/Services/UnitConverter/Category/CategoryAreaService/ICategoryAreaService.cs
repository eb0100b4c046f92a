/*
 * Extends the CategoryAreaModel database service with ReadFirst, which returns one
 * CategoryAreaViewItem rather than a collection.
 */
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryAreaService
{
    public interface ICategoryAreaService : IDatabaseService<CategoryAreaModel>
    {
        CategoryAreaViewItem ReadFirst();
    }
}
