namespace MelvaDex.Core.Services.System
{
    /// <summary>
    /// Device settings; implemented by the Android head.
    /// </summary>
    public interface ISystemService
    {
        /// <summary>
        /// Two-letter language code, e.g. "en".
        /// </summary>
        string SystemLanguage();

        /// <summary>
        /// Region code, e.g. "GB"; may be empty.
        /// </summary>
        string SystemCountry();
    }
}
