/*
 * Shows a searchable server list whose state lives in the injected view model: search text goes to
 * the filter command, a refresh runs shortly after the page appears, and choosing an item marks it
 * and runs the OK command.
 */
using System;
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServersPage : ContentPage
    {
        ServersPageViewModel _viewModel;

        public ServersPage(ServersPageViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel; 
            // The binding context is set on the page content, not on the page itself.
            this.Content.BindingContext = viewModel;
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (Device.RuntimePlatform == Device.iOS && App.Theme.IsDarkTheme && Xamarin.Essentials.DeviceInfo.Version.Major < 13)
			{
				searchBar.TextColor = Color.Black;
			}

			// Returning false makes the timer fire once, 100 ms later, rather than repeat.
			Device.StartTimer(TimeSpan.FromMilliseconds(100f), () => {
				
				_viewModel.RefreshCommand.Execute(this);
				return false;
			});
		}

		void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            _viewModel.FilterCommand.Execute(e.NewTextValue);
        }

        void listviewServers_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
			// The previous item is unmarked first, so even a null or non-server selection clears
			// it.
			if ( _viewModel.SelectedItem != null )
			{
				_viewModel.SelectedItem.IsSelected = false;
			}

			if ( e.SelectedItem is ServerDataItem i)
            {
                i.IsSelected = true;
                _viewModel.OkCommand.Execute(this);
            }
        }
	}
}
