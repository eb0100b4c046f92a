/*
 * Extends the CategoryTemperatureModel database service with ReadFirst, which returns one
 * CategoryTemperatureViewItem rather than a collection.
 */
using MelvaDex.Core.Models.UnitConverter.Category;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems.UnitConverter.Category;

namespace MelvaDex.Core.Services.UnitConverter.Category.CategoryTemperatureService
{
    public interface ICategoryTemperatureService : IDatabaseService<CategoryTemperatureModel>
    {
        CategoryTemperatureViewItem ReadFirst();
    }
}
