/*
 * Tracks camera device state for the scan activity and releases mCameraOpenCloseLock first in
 * every callback, so code waiting on the lock during open continues whatever the outcome. Opening
 * stores the device and builds the preview session. Disconnect and error close and clear the
 * device, and an error also ends the activity.
 */
using System;
using Android.App;
using Android.Hardware.Camera2;

namespace MelvaDex.Droid.Camera
{
	public class CameraStateListener : CameraDevice.StateCallback
    {
        private readonly Views.Scan.ScanActivity owner;

        public CameraStateListener(Views.Scan.ScanActivity owner)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        public override void OnOpened(CameraDevice cameraDevice)
        {
            owner.mCameraOpenCloseLock.Release();
            owner.mCameraDevice = cameraDevice;
            owner.CreateCameraPreviewSession();
        }

        public override void OnDisconnected(CameraDevice cameraDevice)
        {
            owner.mCameraOpenCloseLock.Release();
            cameraDevice.Close();
            owner.mCameraDevice = null;
        }

        public override void OnError(CameraDevice cameraDevice, [Android.Runtime.GeneratedEnum] CameraError error)
        {
            owner.mCameraOpenCloseLock.Release();
            cameraDevice.Close();
            owner.mCameraDevice = null;
            owner?.Finish();
        }
    }
}
