/*
 * Keeps user choices in Xamarin.Essentials Preferences under fixed key strings. These cover the
 * DSGVO, attention and tutorial accepted flags, the use-system-settings flag, the chosen language
 * and country, two spirit-level zero positions and a client id. Each getter passes a default that
 * is returned when the key is absent: false for flags, null for strings and 0 for the zero
 * positions. Setters write straight through, so a value is visible to the next getter call.
 */
using Xamarin.Essentials;

namespace MelvaDex.Core.Services.Preferences
{
    public class PreferencesService : IPreferencesService
    {
        /// <summary>
        /// Keys into the preferences store; renaming one leaves any value saved under the old key
        /// unread, and the getter then returns its default.
        /// </summary>
        readonly string checkedDSGVO = "DSGVOAccepted";
        readonly string checkedAttention = "AttentionAccepted";
        readonly string checkedTutorial = "TutorialAccepted";
        readonly string selectedLanguage = "SelectedLanguage";
        readonly string selectedCountry = "SelectedCountry";
        readonly string checkedUseSystemSettings = "UseSystemSettings";
        readonly string zeroPositionX = "zeroPositionX";
        readonly string zeroPositionY = "zeroPositionY";
        readonly string clientId = "clientId";

        /// <summary>
        /// Removes every entry in the default preferences store, not only the keys named above;
        /// afterwards every getter here returns its default.
        /// </summary>
        public void ClearAll()
        {
            Xamarin.Essentials.Preferences.Clear();
        }

        public bool GetAttentionPref()
        {
           return Xamarin.Essentials.Preferences.Get(checkedAttention, false);
        }

        public bool GetDSGVOPref()
        {
            return Xamarin.Essentials.Preferences.Get(checkedDSGVO, false);

        }

        public bool GetTutorialPref()
        {
            return Xamarin.Essentials.Preferences.Get(checkedTutorial, false);
        }

        /// <summary>
        /// Null until a language has been stored; the REST service formats this value into URLs,
        /// where null becomes an empty slot.
        /// </summary>
        public string GetSelectedLanguagePref() { 
			return Xamarin.Essentials.Preferences.Get(selectedLanguage, null); 
		}

		public string GetSelectedCountryPref() {  
			return Xamarin.Essentials.Preferences.Get (selectedCountry, null);
		}

        public bool GetUseSystemSettingsPref()
        {
            return Xamarin.Essentials.Preferences.Get(checkedUseSystemSettings, false);
        }
        
		public void SetAttentionPref(bool value)
		{
            Xamarin.Essentials.Preferences.Set(checkedAttention, value);
		}

		public void SetDSGVOPref(bool value)
		{
            Xamarin.Essentials.Preferences.Set(checkedDSGVO, value);
		}

		public void SetTutorialPref(bool value)
		{
            Xamarin.Essentials.Preferences.Set(checkedTutorial, value);
		}

		public void SetSelectedLanguagePref(string value)
		{
            Xamarin.Essentials.Preferences.Set(selectedLanguage, value);
		}

		public void SetSelectedCountryPref(string value)
		{
			Xamarin.Essentials.Preferences.Set (selectedCountry, value);
		}

        public void SetUseSystemSettingsPref(bool value)
        {
            Xamarin.Essentials.Preferences.Set(checkedUseSystemSettings, value);
        }

        /// <summary>
        /// The default 0 applies no offset in the spirit-level calculation, and the spirit-level
        /// service treats a stored 0 as "not set".
        /// </summary>
        public float GetZeroPositionX()
        {
            return Xamarin.Essentials.Preferences.Get(zeroPositionX, 0f);
        }

        public float GetZeroPositionY()
        {
            return Xamarin.Essentials.Preferences.Get(zeroPositionY, 0f);
        }

        /// <summary>
        /// Null until SetClientId has stored a value.
        /// </summary>
        public string GetClientId()
        {
            return Xamarin.Essentials.Preferences.Get(clientId, null);
        }

        public void SetZeroPositionX(float value)
        {
            Xamarin.Essentials.Preferences.Set(zeroPositionX, value);
        }

        public void SetZeroPositionY(float value)
        {
            Xamarin.Essentials.Preferences.Set(zeroPositionY, value);
        }

        public void SetClientId(string value)
        {
            Xamarin.Essentials.Preferences.Set(clientId, value);
        }


    }
}
