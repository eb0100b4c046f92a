/*
 * Empty presentation hint that can be identified only by its runtime type.
 */
using MvvmCross.ViewModels;

namespace MelvaDex.Core.PresentationHint
{
    public class ToggleScanHint : MvxPresentationHint
    {
    }
}
