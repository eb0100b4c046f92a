using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Hardware.Camera2;
using Android.Hardware.Camera2.Params;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util.Concurrent;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewModels.Scan;
using MelvaDex.Droid.Camera;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Views.Base;

namespace MelvaDex.Droid.Views.Scan {
    /// <summary>
    /// Product scan with the camera (Camera2). The preview runs on the texture view; the capture
    /// button locks the focus, meters when needed and takes a still picture, whose JPEG goes to the
    /// view model. mState is 0 while previewing; CameraCaptureListener moves it on from 1 (waiting
    /// for the focus lock) to 4 (captured).
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScanActivity : BaseToolbarActivity<ScanViewModel>, TextureView.ISurfaceTextureListener {
        private const int StatePreview = 0;
        private const int StateWaitingLock = 1;
        private const int StateWaitingPrecapture = 2;

        protected override int LayoutId => Resource.Layout.activity_camera_scan;

        public CameraDevice mCameraDevice;
        public CameraCaptureSession mCaptureSession;
        public int mState = StatePreview;
        /// <summary>
        /// Taken while the camera opens (CameraStateListener gives it back) and while it closes.
        /// </summary>
        public Semaphore mCameraOpenCloseLock = new Semaphore(1);
        /// <summary>
        /// Camera callbacks and the photo copy run on this handler's thread.
        /// </summary>
        public Handler BackgroundHandler { get; private set; }

        private HandlerThread backgroundThread;
        private TextureView textureView;
        private ImageReader imageReader;
        private CameraCaptureListener captureListener;
        private CaptureRequest.Builder previewRequestBuilder;
        private CaptureRequest previewRequest;
        private int sensorOrientation;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            textureView = FindViewById<TextureView>(Resource.Id.texture);
            captureListener = new CameraCaptureListener(this);
            var captureButton = FindViewById<Button>(Resource.Id.capture_button);
            captureButton.Click += (sender, e) => LockFocus();
            var toggleButton = FindViewById<Button>(Resource.Id.toggle_qr_button);
            var progress = FindViewById<ProgressBar>(Resource.Id.scan_progress);

            var set = this.CreateBindingSet<ScanActivity, ScanViewModel>();
            set.Bind(toggleButton).For("Click").To(vm => vm.ToggleScanCommand);
            // While a photo is being detected the button is off, since the view model ignores
            // further photos meanwhile.
            set.Bind(captureButton).For(v => v.Enabled).To(vm => vm.IsDetecting).WithConversion<NegateBooleanValueConverter>();
            set.Bind(progress).For(v => v.Visibility).To(vm => vm.IsDetecting).WithConversion<BoolToViewStateValueConverter>();
            set.Apply();
        }

        protected override void OnResume() {
            base.OnResume();
            StartBackgroundThread();
            // After a pause the preview surface still exists; at first the camera waits for it.
            if (textureView.IsAvailable) {
                OpenCamera();
            } else {
                textureView.SurfaceTextureListener = this;
            }
        }

        protected override void OnPause() {
            CloseCamera();
            StopBackgroundThread();
            base.OnPause();
        }

        /// <summary>
        /// Without the camera permission there is nothing to show. When it is granted, the
        /// following OnResume opens the camera.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (grantResults.Length == 0 || grantResults[0] != Permission.Granted) {
                Finish();
            }
        }

        public void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height) => OpenCamera();

        public bool OnSurfaceTextureDestroyed(SurfaceTexture surface) => true;

        public void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height) {
        }

        public void OnSurfaceTextureUpdated(SurfaceTexture surface) {
        }

        private void OpenCamera() {
            if (CheckSelfPermission(Manifest.Permission.Camera) != Permission.Granted) {
                RequestPermissions(new[] { Manifest.Permission.Camera }, 0);
                return;
            }
            var manager = (CameraManager)GetSystemService(CameraService);
            string cameraId = manager.GetCameraIdList()[0];
            var characteristics = manager.GetCameraCharacteristics(cameraId);
            var map = (StreamConfigurationMap)characteristics.Get(CameraCharacteristics.ScalerStreamConfigurationMap);
            sensorOrientation = (int)characteristics.Get(CameraCharacteristics.SensorOrientation);
            // The largest photo the camera takes; it is scaled down for the detection.
            var size = map.GetOutputSizes((int)ImageFormatType.Jpeg).OrderByDescending(s => s.Width * s.Height).First();
            imageReader = ImageReader.NewInstance(size.Width, size.Height, ImageFormatType.Jpeg, 2);
            imageReader.SetOnImageAvailableListener(new ImageAvailableListener(this), BackgroundHandler);

            if (!mCameraOpenCloseLock.TryAcquire(2500, TimeUnit.Milliseconds)) {
                throw new RuntimeException("Time out waiting to lock camera opening.");
            }
            manager.OpenCamera(cameraId, new CameraStateListener(this), BackgroundHandler);
        }

        private void CloseCamera() {
            try {
                mCameraOpenCloseLock.Acquire();
                mCaptureSession?.Close();
                mCaptureSession = null;
                mCameraDevice?.Close();
                mCameraDevice = null;
                imageReader?.Close();
                imageReader = null;
            } finally {
                mCameraOpenCloseLock.Release();
            }
        }

        private void StartBackgroundThread() {
            backgroundThread = new HandlerThread("CameraBackground");
            backgroundThread.Start();
            BackgroundHandler = new Handler(backgroundThread.Looper);
        }

        private void StopBackgroundThread() {
            backgroundThread.QuitSafely();
            backgroundThread.Join();
            backgroundThread = null;
            BackgroundHandler = null;
        }

        /// <summary>
        /// The session sends the preview to the texture view and photos to the image reader.
        /// </summary>
        public void CreateCameraPreviewSession() {
            var surface = new Surface(textureView.SurfaceTexture);
            previewRequestBuilder = mCameraDevice.CreateCaptureRequest(CameraTemplate.Preview);
            previewRequestBuilder.AddTarget(surface);
            mCameraDevice.CreateCaptureSession(new List<Surface> { surface, imageReader.Surface }, new CameraCaptureSessionCallback(this), null);
        }

        /// <summary>
        /// Once the session is configured: the preview runs with continuous autofocus.
        /// </summary>
        public void DisplayingCameraPreview() {
            previewRequestBuilder.Set(CaptureRequest.ControlAfMode, (int)ControlAFMode.ContinuousPicture);
            previewRequest = previewRequestBuilder.Build();
            mCaptureSession.SetRepeatingRequest(previewRequest, captureListener, BackgroundHandler);
        }

        /// <summary>
        /// The first step of a photo: the focus locks, and CameraCaptureListener goes on from there.
        /// </summary>
        private void LockFocus() {
            if (mCaptureSession == null) {
                return;
            }
            previewRequestBuilder.Set(CaptureRequest.ControlAfTrigger, (int)ControlAFTrigger.Start);
            mState = StateWaitingLock;
            mCaptureSession.Capture(previewRequestBuilder.Build(), captureListener, BackgroundHandler);
        }

        public void RunPrecaptureSequence() {
            previewRequestBuilder.Set(CaptureRequest.ControlAePrecaptureTrigger, (int)ControlAEPrecaptureTrigger.Start);
            mState = StateWaitingPrecapture;
            mCaptureSession.Capture(previewRequestBuilder.Build(), captureListener, BackgroundHandler);
        }

        /// <summary>
        /// Takes the photo into the image reader, whose listener hands it on and unlocks the focus.
        /// </summary>
        public void CaptureStillPicture() {
            if (mCameraDevice == null) {
                return;
            }
            var builder = mCameraDevice.CreateCaptureRequest(CameraTemplate.StillCapture);
            builder.AddTarget(imageReader.Surface);
            builder.Set(CaptureRequest.ControlAfMode, (int)ControlAFMode.ContinuousPicture);
            // The screen is always upright, so the photo is turned by the sensor's orientation.
            builder.Set(CaptureRequest.JpegOrientation, sensorOrientation);
            mCaptureSession.StopRepeating();
            mCaptureSession.Capture(builder.Build(), null, BackgroundHandler);
        }

        /// <summary>
        /// Back to the preview after a photo; nothing to do once the camera is closed.
        /// </summary>
        public void UnlockFocus() {
            if (mCaptureSession == null) {
                return;
            }
            previewRequestBuilder.Set(CaptureRequest.ControlAfTrigger, (int)ControlAFTrigger.Cancel);
            mCaptureSession.Capture(previewRequestBuilder.Build(), captureListener, BackgroundHandler);
            mState = StatePreview;
            mCaptureSession.SetRepeatingRequest(previewRequest, captureListener, BackgroundHandler);
        }

        /// <summary>
        /// Called on the background thread with the photo's JPEG; the view model gets it on the UI
        /// thread.
        /// </summary>
        public void FinishProcessingPhoto(byte[] data) {
            RunOnUiThread(() => ViewModel.ProcessPhoto(data));
        }
    }
}
