/*
 * Handles the outcome of configuring the preview capture session. On success the session is stored
 * on the scan activity and preview display begins; a failed configuration is only logged.
 */
using System;
using Android.Hardware.Camera2;
using Android.Util;
using Android.App;


namespace MelvaDex.Droid.Camera
{
    public class CameraCaptureSessionCallback : CameraCaptureSession.StateCallback
    {
        private readonly Views.Scan.ScanActivity owner;

        private static readonly string TAG = "CAMERACAPTURESESSIONCALLBACK";

        public CameraCaptureSessionCallback(Views.Scan.ScanActivity owner)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public override void OnConfigureFailed(CameraCaptureSession session)
        {
            Log.Error(TAG, "ConfigureFailed");
        }

        public override void OnConfigured(CameraCaptureSession session)
        {
            // The device may have been closed while the session was being configured; in that case
            // the session is neither stored nor used.
            if (null == owner.mCameraDevice)
                return;

            owner.mCaptureSession = session;

            try
            {
                owner.DisplayingCameraPreview();
            }
            catch (CameraAccessException e)
            {
                e.PrintStackTrace();
            }
        }
	}
}
