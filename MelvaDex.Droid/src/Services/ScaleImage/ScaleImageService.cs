/*
 * Turns encoded image bytes into a square JPEG returned as Base64 text: the image is scaled so its
 * shorter side equals newResolution, keeping the aspect ratio, then the centre of the longer side
 * is cropped to a square. The intermediate bitmaps are recycled once compressed.
 */
using System;
using Android.Graphics;
using System.IO;
using MelvaDex.Core.Services.ScaleImage;

namespace MelvaDex.Droid.Services.ScaleImage
{
    public class ScaleImageService : IScaleImageService
    {
        public string ScaleImage(byte[] image, double newResolution)
        {
            // DecodeByteArray returns null for data it cannot decode, so the Height read below
            // then throws.
            Bitmap bitmap = BitmapFactory.DecodeByteArray(image, 0, image.Length);

            MemoryStream resultStream = new MemoryStream();

            if (bitmap.Height > bitmap.Width)
            {
                var aspectRatio = (double)bitmap.Height / bitmap.Width;
                int resolution = (int)newResolution;
                // Example: an 800×1600 image with newResolution 200 has ratio 2, scales to
                // 200×400, and the crop starts at y = (400 − 200) / 2 = 100.
                int scaledLength = (int)(resolution * aspectRatio);
                Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(bitmap, resolution, scaledLength, false);
                int yOffset = (scaledLength - resolution) / 2;
                Bitmap croppedBitmap =
                    Bitmap.CreateBitmap(scaledBitmap, 0, yOffset, resolution, resolution);

                croppedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, resultStream);
                scaledBitmap.Recycle();
                croppedBitmap.Recycle();
            }
            else
            {
                // Landscape and square images land here; a square one has ratio 1 and offset 0.
                var aspectRatio = (double)bitmap.Width / bitmap.Height;
                int resolution = (int)newResolution;
                int scaledLength = (int)(aspectRatio * resolution);
                Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(bitmap, scaledLength, resolution, false);
                int xOffset = (scaledLength - resolution) / 2;
                Bitmap croppedBitmap =
                    Bitmap.CreateBitmap(scaledBitmap, xOffset, 0, resolution, resolution);

                croppedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, resultStream);
                scaledBitmap.Recycle();
                croppedBitmap.Recycle();
            }

            // The native pixels are freed at once rather than left to the garbage collector.
            bitmap.Recycle();

            return Convert.ToBase64String(resultStream.ToArray());
        }
    }
}
