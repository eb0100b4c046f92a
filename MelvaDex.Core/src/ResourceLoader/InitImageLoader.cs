/*
 * Seeds local image files from images bundled with the app, as a lazy background observable that
 * completes with Unit once every image has been written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using MelvaDex.Core.Utils;

namespace MelvaDex.Core.ResourceLoader
{
    public class InitImageLoader
    {
        private const string ImageExtension = ".png";

        /// <summary>
        /// Copies each bundled image "&lt;media id&gt;.png" to FileUtils.GetNativePath(media id), as the
        /// online media download does.
        /// </summary>
        public IObservable<Unit> LoadInitImage()
        {
            return Observable.Defer(() => Observable.Start(() =>
            {
                // The ordinal match keeps only names ending exactly in lowercase ".png".
                foreach (var name in BundledResource.Names().Where(n => n.EndsWith(ImageExtension, StringComparison.Ordinal)))
                {
                    // For example, "logo.png" becomes media id "logo".
                    var mediaId = name.Substring(0, name.Length - ImageExtension.Length);
                    // Overwrites any existing file; an IO failure surfaces as OnError and stops
                    // the remaining copies.
                    File.WriteAllBytes(FileUtils.GetNativePath(mediaId), BundledResource.ReadBytes(name));
                }
            }));
        }
    }
}
