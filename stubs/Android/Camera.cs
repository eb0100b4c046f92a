// Stand-in for Android.Hardware.Camera2 and Android.Media (not served here): a camera looking at a still scene (the photo the host delivers), answering requests with a simple focus/exposure model and delivering the scene's JPEG to an ImageReader on a still capture.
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

        /// <summary>What the lens sees: the JPEG the host delivered (AndroidHost.DeliverPhoto), or null.</summary>
        internal static byte[] Scene { get; set; }

        /// <summary>
        /// Always the single id "0", whatever the device has; Android lists each camera device
        /// currently connected.
        /// </summary>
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

        internal bool IsClosed { get; private set; }

        /// <summary>
        /// Only sets a flag that silences later answers from this device's sessions; unlike
        /// Android, no StateCallback method is called when the camera closes.
        /// </summary>
        public void Close() => IsClosed = true;

        /// <summary>
        /// The builder starts empty and takes no values from the template, unlike Android, whose
        /// builder starts with the template's defaults; a value the app does not set therefore
        /// reads as null when answered.
        /// </summary>
        public CaptureRequest.Builder CreateCaptureRequest(CameraTemplate templateType) => new CaptureRequest.Builder(templateType);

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

    /// <summary>
    /// Each request is answered on its handler with a capture result from a simple model of a still
    /// scene: an autofocus trigger locks the focus (a cancel unlocks it); exposure searches until a
    /// precapture trigger meters it (one result in Precapture, then Converged). While a repeating
    /// request is set, one of its frames follows each single request (no endless stream of frames).
    /// A request targeting an ImageReader's surface delivers the scene's JPEG to that reader.
    /// </summary>
    public class CameraCaptureSession : Java.Lang.Object
    {
        private ControlAFState afState = ControlAFState.Inactive;
        private ControlAEState aeState = ControlAEState.Searching;
        private (CaptureRequest request, CaptureCallback listener, Handler handler)? repeating;
        private bool closed;

        internal CameraCaptureSession(CameraDevice device)
        {
            Device = device;
        }

        public CameraDevice Device { get; }

        /// <summary>
        /// Returns 0 for every call, where Android returns a new sequence id for each submitted
        /// request.
        /// </summary>
        public int Capture(CaptureRequest request, CaptureCallback listener, Handler handler)
        {
            Post(handler, () =>
            {
                Answer(request, listener);
                if (repeating is { } first)
                    Post(first.handler, () =>
                    {
                        if (repeating is { } frame)
                            Answer(frame.request, frame.listener);
                    });
            });
            return 0;
        }

        public int SetRepeatingRequest(CaptureRequest request, CaptureCallback listener, Handler handler)
        {
            repeating = (request, listener, handler);
            return 0;
        }

        public void StopRepeating() => repeating = null;

        /// <summary>
        /// Does nothing here: answers already posted still run, while Android discards pending and
        /// in-flight requests.
        /// </summary>
        public void AbortCaptures()
        {
        }

        public void Close()
        {
            closed = true;
            repeating = null;
        }

        /// <summary>
        /// With a null handler, answers go to the main looper, whereas Android's camera calls use
        /// the calling thread's looper.
        /// </summary>
        private void Post(Handler handler, System.Action action) =>
            (handler ?? new Handler(Looper.MainLooper)).Post(() =>
            {
                if (!closed && !Device.IsClosed)
                    action();
            });

        private void Answer(CaptureRequest request, CaptureCallback listener)
        {
            var afTrigger = (ControlAFTrigger?)request.Get(CaptureRequest.ControlAfTrigger);
            if (afTrigger == ControlAFTrigger.Start)
                afState = ControlAFState.FocusedLocked;
            else if (afTrigger == ControlAFTrigger.Cancel)
                afState = ControlAFState.Inactive;
            else if (afState != ControlAFState.FocusedLocked)
                afState = (ControlAFMode?)request.Get(CaptureRequest.ControlAfMode) == ControlAFMode.ContinuousPicture ? ControlAFState.PassiveFocused : ControlAFState.Inactive;

            if ((ControlAEPrecaptureTrigger?)request.Get(CaptureRequest.ControlAePrecaptureTrigger) == ControlAEPrecaptureTrigger.Start)
                aeState = ControlAEState.Precapture;
            else if (aeState == ControlAEState.Precapture)
                aeState = ControlAEState.Converged;

            foreach (var target in request.Targets)
                if (target is Media.ImageReader.ReaderSurface reader && CameraManager.Scene != null)
                    reader.Reader.Deliver(CameraManager.Scene);

            listener?.OnCaptureCompleted(this, request, new TotalCaptureResult(new Dictionary<CaptureResult.Key, Java.Lang.Object>
            {
                [CaptureResult.ControlAfState] = (int)afState,
                [CaptureResult.ControlAeState] = (int)aeState,
            }));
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
        private readonly Dictionary<Key, Java.Lang.Object> values;

        private CaptureRequest(Dictionary<Key, Java.Lang.Object> values, List<Surface> targets)
        {
            this.values = values;
            Targets = targets;
        }

        internal List<Surface> Targets { get; }

        /// <summary>The int value set for the key, or null.</summary>
        internal int? Get(Key key) => values.TryGetValue(key, out var value) && value is Java.Lang.Integer i ? i.IntValue() : (int?)null;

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
            private readonly Dictionary<Key, Java.Lang.Object> values = new Dictionary<Key, Java.Lang.Object>();
            private readonly List<Surface> targets = new List<Surface>();

            internal Builder(CameraTemplate template)
            {
                Template = template;
            }

            internal CameraTemplate Template { get; }

            public void AddTarget(Surface outputTarget) => targets.Add(outputTarget);

            public void Set(Key key, Java.Lang.Object value) => values[key] = value;

            /// <summary>A snapshot: later changes to the builder do not touch built requests.</summary>
            public CaptureRequest Build() => new CaptureRequest(new Dictionary<Key, Java.Lang.Object>(values), new List<Surface>(targets));
        }
    }

    public class CaptureResult : Java.Lang.Object
    {
        private readonly Dictionary<Key, Java.Lang.Object> values;

        internal CaptureResult(Dictionary<Key, Java.Lang.Object> values)
        {
            this.values = values;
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
        internal TotalCaptureResult(Dictionary<Key, Java.Lang.Object> values) : base(values)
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

        /// <summary>
        /// Ignores the format and always offers the one 4032×3024 size; Android gives the sizes
        /// supported for that format, or null for an unsupported one.
        /// </summary>
        public Size[] GetOutputSizes(int format) => new[] { size };
    }
}

namespace Android.Media
{
    /// <summary>Receives still images from the camera: each is queued and the listener told on its handler.</summary>
    public class ImageReader : Java.Lang.Object
    {
        private readonly Queue<Image> images = new Queue<Image>();
        private IOnImageAvailableListener listener;
        private Handler handler;
        private bool closed;

        private ImageReader()
        {
            Surface = new ReaderSurface(this);
        }

        /// <summary>
        /// Width, height, format and maxImages are all ignored, so the queue has no bound, whereas
        /// Android's AcquireNextImage throws once maxImages images are held.
        /// </summary>
        public static ImageReader NewInstance(int width, int height, ImageFormatType format, int maxImages) => new ImageReader();

        public Surface Surface { get; }

        public void SetOnImageAvailableListener(IOnImageAvailableListener listener, Handler handler)
        {
            this.listener = listener;
            this.handler = handler;
        }

        public Image AcquireNextImage() => images.Count > 0 ? images.Dequeue() : null;

        public void Close()
        {
            closed = true;
            images.Clear();
        }

        /// <summary>A camera's still capture into this reader.</summary>
        internal void Deliver(byte[] jpeg)
        {
            if (closed)
                return;
            images.Enqueue(new Image(jpeg));
            (handler ?? new Handler(Looper.MainLooper)).Post(() =>
            {
                if (!closed)
                    listener?.OnImageAvailable(this);
            });
        }

        internal sealed class ReaderSurface : Surface
        {
            internal ReaderSurface(ImageReader reader)
            {
                Reader = reader;
            }

            internal ImageReader Reader { get; }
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

        /// <summary>
        /// Does nothing, so the bytes stay readable after Close; on Android the image and its
        /// planes may not be used once closed.
        /// </summary>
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
