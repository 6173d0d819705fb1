// Stand-in for the Rg.Plugins.Popup package (not served): popup pages and the popup stack that
// the phone host draws above the current page.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        /// <summary>Pushed popups, the top one last.</summary>
        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        /// <summary>Like the device, a shown popup sits in the app's tree under the main page.</summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (_popupStack.Contains(page))
                throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
            page.Parent = Application.Current?.MainPage;
            _popupStack.Add(page);
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (_popupStack.Count == 0)
                throw new IndexOutOfRangeException("No Page in PopupStack");
            PopupPage page = _popupStack[_popupStack.Count - 1];
            _popupStack.RemoveAt(_popupStack.Count - 1);
            page.Parent = null;
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }
    }
}
