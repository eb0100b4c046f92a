using MvvmCross.ViewModels;

namespace MelvaDex.Core.ViewModels.Tools.Calculator
{
    /// <summary>
    /// Base for calculator entries, each carrying its text as Value and Symbol.
    /// </summary>
    public abstract class Node : MvxViewModel
    {
        public abstract string Value { get; set; }
        public abstract string Symbol { get; set; }
    }
}
