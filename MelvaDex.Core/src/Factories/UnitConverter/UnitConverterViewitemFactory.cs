/*
 * Builds a unit-converter text item that pairs a resource id with the text to display.
 */
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Factories.UnitConverter
{
    public class UnitConverterViewitemFactory
    {
        public static UnitConverterViewItem Create(string resourceId, string text)
        {
            return new UnitConverterViewItem
            {
                ResourceId = resourceId,
                Text = text
            };
        }
    }
}
