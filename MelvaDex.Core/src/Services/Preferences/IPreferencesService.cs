/*
 * Typed getter and setter pairs for user preferences: the attention, DSGVO and tutorial flags, the
 * selected language and country ids, the system settings flag, float X and Y zero positions, and a
 * client id. Every Get has a matching Set taking the same type.
 */
namespace MelvaDex.Core.Services.Preferences
{
    public interface IPreferencesService
    {
        bool GetAttentionPref();

        bool GetDSGVOPref();

        bool GetTutorialPref();

        string GetSelectedLanguagePref();

        string GetSelectedCountryPref();

        bool GetUseSystemSettingsPref();

        void SetAttentionPref(bool value);

        void SetDSGVOPref(bool value);

        void SetTutorialPref(bool value);

        void SetSelectedLanguagePref(string value);

        void SetSelectedCountryPref(string value);

        void SetUseSystemSettingsPref(bool value);

        float GetZeroPositionX();

        float GetZeroPositionY();

        void SetZeroPositionX(float value);

        void SetZeroPositionY(float value);

        string GetClientId();

        void SetClientId(string value);
    }
}
