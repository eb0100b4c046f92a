// Stand-in for Android.Hardware.Camera2 and Android.Media (not served here): the camera opens and configures, but is inert — it delivers no frames or photos yet.
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Nio;

namespace Android.Hardware.Camera2
{
    /// <summary>Obtained with <c>GetSystemService(Context.CameraService)</c>.</summary>
    public class CameraManager : Java.Lang.Object
    {
        internal static readonly CameraManager Instance = new CameraManager();

        private CameraManager()
        {
        }

        public string[] GetCameraIdList() => new[] { "0" };

        /// <summary>A back camera taking 4032×3024 JPEGs, its sensor turned by 90°.</summary>
        public CameraCharacteristics GetCameraCharacteristics(string cameraId) => new CameraCharacteristics();

        /// <summary>The camera opens: OnOpened is posted to the handler's looper.</summary>
        public void OpenCamera(string cameraId, CameraDevice.StateCallback callback, Handler handler) =>
            (handler ?? new Handler(Looper.MainLooper)).Post(() => callback.OnOpened(new CameraDevice(cameraId)));
    }

    public class CameraCharacteristics : Java.Lang.Object
    {
        internal CameraCharacteristics()
        {
        }

        public static Key ScalerStreamConfigurationMap { get; } = new Key();
        public static Key SensorOrientation { get; } = new Key();

        public Java.Lang.Object Get(Key key) =>
            key == ScalerStreamConfigurationMap ? new Params.StreamConfigurationMap(new Size(4032, 3024))
            : key == SensorOrientation ? (Java.Lang.Object)90 : null;

        public sealed class Key : Java.Lang.Object
        {
            internal Key()
            {
            }
        }
    }

    public class CameraDevice : Java.Lang.Object
    {
        internal CameraDevice(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public void Close()
        {
        }

        public CaptureRequest.Builder CreateCaptureRequest(CameraTemplate templateType) => new CaptureRequest.Builder();

        /// <summary>The session is configured: OnConfigured is posted to the handler's looper.</summary>
        public void CreateCaptureSession(IList<Surface> outputs, CameraCaptureSession.StateCallback callback, Handler handler) =>
            (handler ?? new Handler(Looper.MainLooper)).Post(() => callback.OnConfigured(new CameraCaptureSession(this)));

        public abstract class StateCallback : Java.Lang.Object
        {
            public abstract void OnOpened(CameraDevice camera);
            public abstract void OnDisconnected(CameraDevice camera);
            public abstract void OnError(CameraDevice camera, CameraError error);
        }
    }

    public enum CameraError
    {
        CameraInUse = 1,
        MaxCamerasInUse = 2,
        CameraDisabled = 3,
        CameraDevice = 4,
        CameraService = 5,
    }

    public enum CameraTemplate
    {
        Preview = 1,
        StillCapture = 2,
    }

    /// <summary>Requests are accepted and ignored (no capture results come back yet).</summary>
    public class CameraCaptureSession : Java.Lang.Object
    {
        internal CameraCaptureSession(CameraDevice device)
        {
            Device = device;
        }

        public CameraDevice Device { get; }

        public int Capture(CaptureRequest request, CaptureCallback listener, Handler handler) => 0;

        public int SetRepeatingRequest(CaptureRequest request, CaptureCallback listener, Handler handler) => 0;

        public void StopRepeating()
        {
        }

        public void AbortCaptures()
        {
        }

        public void Close()
        {
        }

        public abstract class CaptureCallback : Java.Lang.Object
        {
            public virtual void OnCaptureCompleted(CameraCaptureSession session, CaptureRequest request, TotalCaptureResult result)
            {
            }

            public virtual void OnCaptureProgressed(CameraCaptureSession session, CaptureRequest request, CaptureResult partialResult)
            {
            }
        }

        public abstract class StateCallback : Java.Lang.Object
        {
            public abstract void OnConfigured(CameraCaptureSession session);
            public abstract void OnConfigureFailed(CameraCaptureSession session);
        }
    }

    public class CaptureRequest : Java.Lang.Object
    {
        private CaptureRequest()
        {
        }

        public static Key ControlAfMode { get; } = new Key();
        public static Key ControlAeMode { get; } = new Key();
        public static Key ControlAfTrigger { get; } = new Key();
        public static Key ControlAePrecaptureTrigger { get; } = new Key();
        public static Key JpegOrientation { get; } = new Key();

        public sealed class Key : Java.Lang.Object
        {
            internal Key()
            {
            }
        }

        public class Builder : Java.Lang.Object
        {
            internal Builder()
            {
            }

            public void AddTarget(Surface outputTarget)
            {
            }

            public void Set(Key key, Java.Lang.Object value)
            {
            }

            public CaptureRequest Build() => new CaptureRequest();
        }
    }

    public class CaptureResult : Java.Lang.Object
    {
        private readonly Dictionary<Key, Java.Lang.Object> values = new Dictionary<Key, Java.Lang.Object>();

        internal CaptureResult()
        {
        }

        public static Key ControlAfState { get; } = new Key();
        public static Key ControlAeState { get; } = new Key();

        public Java.Lang.Object Get(Key key) => values.TryGetValue(key, out var value) ? value : null;

        public sealed class Key : Java.Lang.Object
        {
            internal Key()
            {
            }
        }
    }

    public class TotalCaptureResult : CaptureResult
    {
        internal TotalCaptureResult()
        {
        }
    }

    public enum ControlAFMode
    {
        Off = 0,
        Auto = 1,
        ContinuousPicture = 4,
    }

    public enum ControlAEMode
    {
        Off = 0,
        On = 1,
        OnAutoFlash = 2,
    }

    public enum ControlAFTrigger
    {
        Idle = 0,
        Start = 1,
        Cancel = 2,
    }

    public enum ControlAEPrecaptureTrigger
    {
        Idle = 0,
        Start = 1,
    }

    public enum ControlAFState
    {
        Inactive = 0,
        PassiveScan = 1,
        PassiveFocused = 2,
        ActiveScan = 3,
        FocusedLocked = 4,
        NotFocusedLocked = 5,
    }

    public enum ControlAEState
    {
        Inactive = 0,
        Searching = 1,
        Converged = 2,
        Locked = 3,
        FlashRequired = 4,
        Precapture = 5,
    }

    public class CameraAccessException : AndroidException
    {
        public CameraAccessException(string message) : base(message)
        {
        }
    }
}

namespace Android.Hardware.Camera2.Params
{
    public sealed class StreamConfigurationMap : Java.Lang.Object
    {
        private readonly Size size;

        internal StreamConfigurationMap(Size size)
        {
            this.size = size;
        }

        public Size[] GetOutputSizes(int format) => new[] { size };
    }
}

namespace Android.Media
{
    /// <summary>Receives still images from the camera; none arrive yet.</summary>
    public class ImageReader : Java.Lang.Object
    {
        private readonly Queue<Image> images = new Queue<Image>();

        private ImageReader()
        {
        }

        public static ImageReader NewInstance(int width, int height, ImageFormatType format, int maxImages) => new ImageReader();

        public Surface Surface { get; } = new Surface();

        public void SetOnImageAvailableListener(IOnImageAvailableListener listener, Handler handler)
        {
        }

        public Image AcquireNextImage() => images.Count > 0 ? images.Dequeue() : null;

        public void Close()
        {
        }

        public interface IOnImageAvailableListener
        {
            void OnImageAvailable(ImageReader reader);
        }
    }

    public class Image : Java.Lang.Object
    {
        private readonly byte[] data;

        internal Image(byte[] data)
        {
            this.data = data;
        }

        public Plane[] GetPlanes() => new[] { new Plane(ByteBuffer.Wrap(data)) };

        public void Close()
        {
        }

        public class Plane : Java.Lang.Object
        {
            internal Plane(ByteBuffer buffer)
            {
                Buffer = buffer;
            }

            public ByteBuffer Buffer { get; }
        }
    }
}
