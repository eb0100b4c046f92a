// Stand-in for MvvmCross 8 (not served here): localized texts through the registered IMvxTextProvider.
using System;
using System.Globalization;
using MvvmCross.Converters;
using MvvmCross.Exceptions;

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);
    }

    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string namespaceName;
        private readonly string typeName;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            this.namespaceName = namespaceName;
            this.typeName = typeName;
        }

        /// <summary>Throws MvxException when no IMvxTextProvider is registered.</summary>
        public string GetText(string entryKey)
        {
            // The provider is resolved again on every call here, whereas MvvmCross's binder keeps
            // the first provider it resolves and reuses it.
            if (!Mvx.IoCProvider.TryResolve<IMvxTextProvider>(out var textProvider))
                throw new MvxException("Missing TextProvider - register an IMvxTextProvider");
            return textProvider.GetText(namespaceName, typeName, entryKey);
        }
    }

    /// <summary>Value: an IMvxLanguageBinder; parameter: the text key.</summary>
    public class MvxLanguageConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not IMvxLanguageBinder binder || parameter == null)
                return null;
            return binder.GetText(parameter.ToString());
        }
    }
}
