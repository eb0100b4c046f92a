/*
 * Builds a home-screen tile with a title, icon id, badge id and the action to run when it is
 * tapped.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class HomeViewItemFactory
    {
        public static HomeViewItem Create(string title, string iconId, string badgeId, System.Action navigationAction)
        {
            return new HomeViewItem
            {
                Title = title,
                IconId = iconId,
                BadgeId = badgeId,
                NavigationAction = navigationAction
            };
        }
    }
}
