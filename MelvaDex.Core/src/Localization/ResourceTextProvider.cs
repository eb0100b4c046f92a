using MvvmCross;
using MvvmCross.Localization;
using MelvaDex.Core.Services.Config.Resource;

namespace MelvaDex.Core.Localization
{
    /// <summary>
    /// Text source of the MvvmCross language binders: looks the name up in the stored resource
    /// texts of the selected language. Unlike IResourceService.GetText, an unknown name (such as the
    /// "Title" every view model asks for) gives null, with no error dialog.
    /// </summary>
    public class ResourceTextProvider : IMvxTextProvider
    {
        public string GetText(string namespaceKey, string typeKey, string name)
        {
            return string.IsNullOrEmpty(name) ? null : Mvx.IoCProvider.Resolve<IResourceService>().Read(name)?.Text;
        }
    }
}
