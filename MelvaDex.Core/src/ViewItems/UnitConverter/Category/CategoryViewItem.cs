using MvvmCross.ViewModels;

namespace MelvaDex.Core.ViewItems.UnitConverter.Category
{
    /// <summary>
    /// Shared shape of the unit-converter category view items.
    /// </summary>
    public abstract class CategoryViewItem
    {
        public string ResourceId { get; set; }

        public MvxObservableCollection<UnitViewItem> Units { get; set; }
    }
}
