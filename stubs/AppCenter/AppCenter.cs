// Plain stand-in of the AppCenter analytics/crash service (not served here): it only records what it is given.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>Everything reported, in order, as readable lines.</summary>
        public static List<string> Recorded { get; } = new List<string>();

        /// <summary>
        /// The app secret is ignored and nothing is sent anywhere; the call is only appended to
        /// Recorded.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Record($"Start {string.Join(", ", Array.ConvertAll(services, s => s.Name))}");
        }

        internal static void Record(string line)
        {
            lock (Recorded)
                Recorded.Add(line);
        }

        internal static string Describe(IDictionary<string, string> properties) =>
            properties == null ? "" : " {" + string.Join(", ", System.Linq.Enumerable.Select(properties, p => $"{p.Key}={p.Value}")) + "}";
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Record($"Event {name}{AppCenter.Describe(properties)}");
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Record($"Error {exception.GetType().Name}: {exception.Message}{AppCenter.Describe(properties)}");
        }
    }
}
