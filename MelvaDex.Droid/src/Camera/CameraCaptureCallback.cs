/*
 * Reacts to camera device state changes for the scan activity. When the device opens, it is stored
 * on the activity and a preview session is built. On disconnect or error the device is closed and
 * cleared, and an error also ends the activity.
 */
using System;
using Android.Hardware.Camera2;

namespace MelvaDex.Droid.Camera
{
    public class CameraCaptureCallback : CameraDevice.StateCallback
    {
        private readonly Views.Scan.ScanActivity owner;

        public CameraCaptureCallback(Views.Scan.ScanActivity owner)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public override void OnDisconnected(CameraDevice camera)
        {
            camera.Close();
            owner.mCameraDevice = null;
        }

        public override void OnError(CameraDevice camera, [Android.Runtime.GeneratedEnum] CameraError error)
        {
            camera.Close();
            owner.mCameraDevice = null;
            owner.Finish();
        }

        public override void OnOpened(CameraDevice camera)
        {
            owner.mCameraDevice = camera;
            owner.CreateCameraPreviewSession();
        }
    }
}
