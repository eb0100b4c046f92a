namespace MelvaDex.Core.Services.ScaleImage
{
    /// <summary>
    /// Implemented by the Android head.
    /// </summary>
    public interface IScaleImageService
    {
        /// <summary>
        /// Returns the centre-cropped square image of newResolution pixels as Base64 JPEG.
        /// </summary>
        string ScaleImage(byte[] image, double newResolution);
    }
}
