/*
 * Maps a stored language record to a selectable list item that carries its Id and shows its Name.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class LanguageViewItemFactory
    {
        public static LanguageViewItem Create(LanguageModel languageModel)
        {
            return new LanguageViewItem
            {
                Id = languageModel.Id,
                Title = languageModel.Name
            };
        }
    }
}
