/*
 * Finds the BottomNavigationView that is the second child of the container's first ViewGroup and
 * makes it always show item labels. If the layout doesn't match, it does nothing.
 */
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DradaRex.BO.Controls.Android
{
    public class NoShiftEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            ViewGroup group = Container.GetChildAt(0) as ViewGroup;
            if (group == null)
                return;

            BottomNavigationView bnv = group.GetChildAt(1) as BottomNavigationView;
            if (bnv == null)
                return;

            bnv.LabelVisibilityMode = LabelVisibilityMode.LabelVisibilityLabeled;
        }

        /// <summary>
        /// Nothing is undone on detach; the label mode stays as set.
        /// </summary>
        protected override void OnDetached()
        {
        }
    }
}
