/*
 * A unit with a resource id, a value and an IsBase flag.
 */
namespace MelvaDex.Core.ViewItems.UnitConverter
{
    public class UnitViewItem
    {
        public string ResourceId { get; set; }

        public double Value { get; set; }

        public bool IsBase { get; set; }
    }
}
