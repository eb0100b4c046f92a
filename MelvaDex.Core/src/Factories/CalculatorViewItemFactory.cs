/*
 * Builds a calculator list item from a node, using the node's Symbol as its title.
 */
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Tools.Calculator;

namespace MelvaDex.Core.Factories
{
    public static class CalculatorViewItemFactory
    {
        public static CalculatorViewItem Create(Node node)
        {
            return new CalculatorViewItem
            {
                Node = node,
                Title = node.Symbol
            };
        }
    }
}
