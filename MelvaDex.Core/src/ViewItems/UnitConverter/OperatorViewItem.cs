/*
 * A unit converter operator entry that carries only its title.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter
{
    public class OperatorViewItem
    {
        public string Title { get; set; }
    }
}
