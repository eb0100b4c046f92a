/*
 * Maps an instruction record to a list item; the record's System field becomes the item's
 * subtitle.
 */
using MelvaDex.Core.Models;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class InstructionViewItemFactory
    {
        public static InstructionViewItem Create(InstructionModel model)
        {
            return new InstructionViewItem
            {
                Title = model.Title,
                Subtitle = model.System,
                Url = model.Url
            };
        }
    }
}
