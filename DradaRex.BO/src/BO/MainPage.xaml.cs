/*
 * Hosts tabs whose navigation stacks are reset to their root pages whenever the user switches
 * tabs, and shows position views either inside the third tab (on iOS) or on this page's own
 * navigation stack. A flag lets the code change the current tab itself without that switch
 * resetting the stack it is about to push onto. Shutdown first pops all tabs to their roots and
 * then disposes each tab's view model if it is disposable.
 */
using System;
using System.Threading.Tasks;
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : TabbedPage
    {
        /// <summary>
        /// True only while the code itself switches tabs, so OnCurrentPageChanged skips its reset
        /// during that switch.
        /// </summary>
        bool _manualPageChange = false;

        public async void ShowPositionViewPage(PositionViewPageViewModel viewModel)
        {
            if(Device.RuntimePlatform == Device.iOS)            
            {
                _manualPageChange = true;
                // Selecting the third tab raises OnCurrentPageChanged while the flag is set, so
                // that tab keeps the page pushed next.
                this.CurrentPage = this.Children[2];
                this.Children[2].Navigation.PushAsync(new PositionViewPage(viewModel));
                // The first tab is returned to its root page.
                this.Children[0].Navigation.PopToRootAsync();
                _manualPageChange = false;                
            }
            else
            {
                // On other platforms the position view replaces anything already pushed on this
                // page's own stack.
                await this.Navigation.PopToRootAsync();
                await this.Navigation.PushAsync(new PositionViewPage(viewModel));
            }            
        }

        /// <summary>
        /// Only iOS has a branch here; on other platforms the call does nothing.
        /// </summary>
        public void ShowPositionRollerViewPage(PositionRollerViewPageViewModel viewModel)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                _manualPageChange = true;
                this.CurrentPage = this.Children[2];
                this.Children[2].Navigation.PushAsync(new PositionRollerViewPage(viewModel));
                this.Children[0].Navigation.PopToRootAsync();
                _manualPageChange = false;
            }            
        }

        public async Task Shutdown()
        {
            await PopAllTabsToRoot();            

            foreach(var page in this.Children)
            {
                IDisposable vm = null;

                if(page is NavigationPage)
                {
                    // For a navigation tab, the view model of its current page is disposed; after
                    // the earlier pop this is the root page.
                    vm = ((NavigationPage)page).CurrentPage.BindingContext as IDisposable;
                }
                else
                {
                    vm = page.BindingContext as IDisposable;
                }

                if (vm != null)
                    vm.Dispose();
            }
        }

        protected override async void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            if (_manualPageChange)
                return;

            // When the user switches tabs, every tab is returned to its root page.
            await PopAllTabsToRoot();            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.Controller.UserDialogService.HideLoading();
        }

        private async Task PopAllTabsToRoot()
        {
            foreach(var page in this.Children)
            {
                if(page.Navigation.NavigationStack.Count > 1)
                {
                    // The pop is started without being awaited; the 100 ms delay spaces out the
                    // pops from one tab to the next.
                    page.Navigation.PopToRootAsync();
                    await Task.Delay(100);
                }
            }
        }       
    }
}
