namespace MelvaDex.Core.Resources
{
    /// <summary>
    /// App palette. Colours bound through the "RGBA" converter and parsed by Android are "#RRGGBB";
    /// WhiteAlpha43 is Android "#AARRGGBB" (43 % alpha) and is only parsed by Android.
    /// </summary>
    public static class Colors
    {
        public const string White = "#FFFFFF";
        public const string C5 = "#1B3A5C";
        public const string C6 = "#4F6D8A";
        public const string C7 = "#8C96A0";
        public const string C13 = "#F2B705";
        public const string Red = "#D7263D";
        public const string WhiteAlpha43 = "#6EFFFFFF";
    }
}
