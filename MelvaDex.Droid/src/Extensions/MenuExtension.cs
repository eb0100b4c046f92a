/*
 * Extension that adds a menu item always shown in the action bar with its title, using a drawable
 * found by name and tinted with the given colour, and attaches the click listener.
 */
using Android.Graphics;
using Android.Views;
using Android.App;
using Android.Graphics.Drawables;
using Android.Widget;

namespace MelvaDex.Droid.Extensions
{
    public static class MenuExtension
    {
        public static void AddMenuItem(this Activity activity, IMenu menu, IMenuItemOnMenuItemClickListener menuItemClickListener, 
            string title, string imageRes, Color color, int itemId)
        {
            var menuItem = menu.Add(0, itemId, 0, title);
            // The name is looked up by reflection among the fields of the generated
            // Resource.Drawable class; a name with no such field makes GetField return null and
            // this call throws.
            var image = (int)typeof(Resource.Drawable).GetField(imageRes).GetValue(null);
            var drawable = AndroidX.AppCompat.Content.Res.AppCompatResources.GetDrawable(activity, image).Mutate();

            menuItem.SetShowAsActionFlags(ShowAsAction.Always | ShowAsAction.WithText);
            menuItem.SetIcon(drawable);
            drawable.SetTint(color);

            var icon = menuItem.Icon;
            // Mutate comes before the tint and the colour filter so other users of the same
            // drawable resource are not recoloured.
            icon?.Mutate();
            icon?.SetColorFilter(color, PorterDuff.Mode.SrcAtop);

            menuItem.SetOnMenuItemClickListener(menuItemClickListener);
        }
    }
}
