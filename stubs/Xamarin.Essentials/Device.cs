// Device stand-in for Xamarin.Essentials (the served package throws off a device): sensors, display, flashlight, network, app info.
using System;
using System.Numerics;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum SensorSpeed
    {
        Default,
        UI,
        Game,
        Fastest
    }

    public struct AccelerometerData
    {
        public AccelerometerData(float x, float y, float z)
        {
            Acceleration = new Vector3(x, y, z);
        }

        public Vector3 Acceleration { get; }
    }

    public class AccelerometerChangedEventArgs : EventArgs
    {
        public AccelerometerChangedEventArgs(AccelerometerData reading)
        {
            Reading = reading;
        }

        public AccelerometerData Reading { get; }
    }

    /// <summary>Readings come from the host through Feed while monitoring.</summary>
    public static class Accelerometer
    {
        public static event EventHandler<AccelerometerChangedEventArgs> ReadingChanged;

        public static bool IsMonitoring { get; private set; }

        /// <summary>Host side: the time between readings at the speed the app asked for (Android's sensor delays).</summary>
        public static TimeSpan Interval { get; private set; } = TimeSpan.FromMilliseconds(200);

        public static void Start(SensorSpeed sensorSpeed)
        {
            IsMonitoring = true;
            Interval = TimeSpan.FromMilliseconds(sensorSpeed switch
            {
                SensorSpeed.Fastest => 5,
                SensorSpeed.Game => 20,
                SensorSpeed.UI => 60,
                _ => 200,
            });
        }

        public static void Stop() => IsMonitoring = false;

        /// <summary>Host side: one reading in g; raised only while monitoring.</summary>
        public static void Feed(float x, float y, float z)
        {
            if (IsMonitoring)
                ReadingChanged?.Invoke(null, new AccelerometerChangedEventArgs(new AccelerometerData(x, y, z)));
        }
    }

    public enum DisplayRotation
    {
        Unknown,
        Rotation0,
        Rotation90,
        Rotation180,
        Rotation270
    }

    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
            Rotation = rotation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>Set by the host when the phone turns.</summary>
        public static DisplayInfo MainDisplayInfo { get; set; } =
            new DisplayInfo(1080, 1920, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    }

    public static class Flashlight
    {
        /// <summary>For the host to show.</summary>
        public static bool IsOn { get; private set; }

        public static Task TurnOnAsync()
        {
            IsOn = true;
            return Task.CompletedTask;
        }

        public static Task TurnOffAsync()
        {
            IsOn = false;
            return Task.CompletedTask;
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message = null) : base(message)
        {
        }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    public static class Platform
    {
        /// <summary>The device needs the activity and its bundle; here there is nothing to set up.</summary>
        public static void Init(object activity, object bundle = null)
        {
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        /// <summary>Set by the host to take the phone off line.</summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public static class AppInfo
    {
        public static string VersionString { get; set; } = "1.0";
        public static string BuildString { get; set; } = "1";
    }
}
