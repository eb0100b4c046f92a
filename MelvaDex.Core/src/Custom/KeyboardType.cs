/*
 * Selects which kind of on-screen keyboard a text input should present.
 */
namespace MelvaDex.Core.Custom
{
    public enum KeyboardType
    {
        Text,
        Numeric,
        Email,
        Password,
        Url,
        Number,
        Pin
    }
}
