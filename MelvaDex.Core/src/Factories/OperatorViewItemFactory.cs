/*
 * Builds a unit-converter operator item that carries only a title.
 */
using MelvaDex.Core.ViewItems.UnitConverter;

namespace MelvaDex.Core.Factories
{
    public class OperatorViewItemFactory
    {
        public static OperatorViewItem Create(string title)
        {
            return new OperatorViewItem
            {
                Title = title   
            };
        }
    }
}
