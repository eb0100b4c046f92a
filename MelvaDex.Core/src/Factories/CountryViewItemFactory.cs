/*
 * Maps a stored country record to a list item that carries its Id and shows its Name.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class CountryViewItemFactory
    {
        public static CountryViewItem Create(CountryModel countryModel)
        {
            return new CountryViewItem
            {
                Id = countryModel.Id,
                Title = countryModel.Name
            };
        }
    }
}
