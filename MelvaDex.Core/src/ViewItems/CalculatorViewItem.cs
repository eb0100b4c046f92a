/*
 * Pairs a calculator Node with the title shown for it.
 */
using MelvaDex.Core.ViewModels.Tools.Calculator;

namespace MelvaDex.Core.ViewItems
{
    public class CalculatorViewItem
    {
        public Node Node { get; set; }

        public string Title { get; set; }
    }
}
