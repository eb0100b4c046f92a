namespace MelvaDex.Core.ViewItems.UnitConverter
{
    public class UnitConverterViewItem
    {
        public string ResourceId { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// List dialogs show an item through ToString.
        /// </summary>
        public override string ToString() => Text;
    }
}
