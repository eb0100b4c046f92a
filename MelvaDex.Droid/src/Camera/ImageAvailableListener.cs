/*
 * Receives frames from an image reader and hands each one to a runnable on the activity's
 * background handler. The runnable copies the first plane's bytes, closes the image and passes the
 * bytes to the activity. Focus is unlocked right after posting, without waiting for the copy.
 */
using System;
using Android.Media;
using Java.Lang;
using Java.Nio;

namespace MelvaDex.Droid.Camera
{
    public class ImageAvailableListener : Java.Lang.Object, ImageReader.IOnImageAvailableListener
    {
        private readonly Views.Scan.ScanActivity owner;

        public ImageAvailableListener(Views.Scan.ScanActivity owner)
        {
            this.owner = owner ?? throw new System.ArgumentNullException("activity");
        }

        public void OnImageAvailable(ImageReader reader)
        {
            owner.BackgroundHandler.Post(new ImageSaver(reader.AcquireNextImage(), owner));
            
            owner.UnlockFocus();
        }

        private class ImageSaver : Java.Lang.Object, IRunnable
        {
            Android.Media.Image mImage;
            Views.Scan.ScanActivity mOwner;

            public ImageSaver(Android.Media.Image image, Views.Scan.ScanActivity owner)
            {
                mImage = image;
                mOwner = owner;
            }

            public void Run()
            {
                // The image is closed only after its buffer is copied, since the buffer belongs to
                // the image.
                ByteBuffer buffer = mImage.GetPlanes()[0].Buffer;
                byte[] data = new byte[buffer.Capacity()];
                buffer.Get(data);
                mImage.Close();
                mOwner.FinishProcessingPhoto(data);
            }
        }
    }
}
