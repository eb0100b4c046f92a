/*
 * Shows the settings screen and binds its country, language and system-settings views to
 * SettingsViewModel text, colors, flags and commands. The country and language rows read
 * IsUsingSystemSettings through NegateBooleanValueConverter, so they are disabled while the switch
 * bound to that same flag is on. Text colors go through the "RGBA" conversion, and none of the
 * bindings take effect until the set is applied.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Menu.Settings;
using MelvaDex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MelvaDex.Core.Converters;

namespace MelvaDex.Droid.Views.Menu.Settings
{
    /// <summary>
    /// Shown inside the MainViewModel host container at nav_host_fragment, and kept off the back
    /// stack, so Back does not return to this screen.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, false, AddToBackStack = false)]
    public class SettingsFragment : BaseFragment<SettingsViewModel>
    {
        protected override int LayoutId => Resource.Layout.fragment_settings;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The lookups below search the view returned by the base call, so they need it first.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            var sharedTitle = view.FindViewById<TextView>(Resource.Id.tvShared);
            // The row containers are fetched untyped because only Click and Enabled are bound on
            // them.
            var selectCountry = view.FindViewById(Resource.Id.llSelectCountry);
            var selectCountryTitle = view.FindViewById<TextView>(Resource.Id.tvSelectCountryTitle);
            var countryText = view.FindViewById<TextView>(Resource.Id.tvCountry);
            var selectLanguage = view.FindViewById(Resource.Id.llSelectLanguage);
            var selectLanguageTitle = view.FindViewById<TextView>(Resource.Id.tvSelectLanguageTitle);
            var languageText = view.FindViewById<TextView>(Resource.Id.tvLanguage);
            var onlySettings = view.FindViewById(Resource.Id.llOnlySettings);
            var onlySettingsTitle = view.FindViewById<TextView>(Resource.Id.tvOnlySettingsTitle);
            var onlySettingsSwitch = view.FindViewById<Switch>(Resource.Id.switchOnlySettingsUse);

            var set = this.CreateBindingSet<SettingsFragment, SettingsViewModel>();
            set.Bind(selectCountry).For("Click").To(vm => vm.CountrySelected);
            // When IsUsingSystemSettings is true the negation gives Enabled false, so the row
            // ignores taps while system settings are in use.
            set.Bind(selectCountry).For(v => v.Enabled).To(vm => vm.IsUsingSystemSettings).WithConversion<NegateBooleanValueConverter>();
            set.Bind(countryText).To(vm => vm.CurrentCountry);
            set.Bind(countryText).For("TextColor").To(vm => vm.SelectionTextColor).WithConversion("RGBA");
            set.Bind(selectCountryTitle).For("TextColor").To(vm => vm.TextColor).WithConversion("RGBA");
            set.Bind(selectLanguage).For("Click").To(vm => vm.LanguageSelected);
            set.Bind(selectLanguage).For(v => v.Enabled).To(vm => vm.IsUsingSystemSettings).WithConversion<NegateBooleanValueConverter>();
            set.Bind(languageText).To(vm => vm.CurrentLanguage);
            set.Bind(languageText).For("TextColor").To(vm => vm.SelectionTextColor).WithConversion("RGBA");
            set.Bind(selectLanguageTitle).For("TextColor").To(vm => vm.TextColor).WithConversion("RGBA");
            // No target property is named, so the switch binds through its default property to the
            // same flag that gates both rows.
            set.Bind(onlySettingsSwitch).To(vm => vm.IsUsingSystemSettings);
            // EnableUsingSystemSettings decides whether the switch itself can be toggled, separate
            // from its value.
            set.Bind(onlySettingsSwitch).For(v => v.Enabled).To(vm => vm.EnableUsingSystemSettings);
            set.Bind(sharedTitle).To(vm => vm.CountryLanguageHeader);
            set.Bind(selectCountryTitle).To(vm => vm.CountryTitle);
            set.Bind(selectLanguageTitle).To(vm => vm.LanguageTitle);
            set.Bind(onlySettingsTitle).To(vm => vm.UseDefaultSettings);
            // No binding updates the views until Apply runs, so it comes after every Bind call.
            set.Apply();

            return view;
        }
    }
}
