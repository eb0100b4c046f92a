using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Menu
{
    /// <summary>
    /// The FAQ web page shown in the main screen.
    /// </summary>
    public class FAQViewModel : DorrerioBaseWebViewModel
    {
    }
}
