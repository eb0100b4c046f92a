/*
 * Provides a Drawable that can be set wherever one is required while producing no visible output.
 */
using Android.Graphics;
using Android.Graphics.Drawables;

namespace MelvaDex.Droid.Custom
{
    /// <summary>
    /// Draws nothing; alpha and colour filter calls are ignored.
    /// </summary>
    public class DorrerioHamburgerDrawable : Drawable
    {
        public DorrerioHamburgerDrawable()
        {
        }

        /// <summary>
        /// Transparent declares that the drawable has no visible pixels, which matches the empty
        /// Draw below.
        /// </summary>
        public override int Opacity => (int)Format.Transparent;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }
}
