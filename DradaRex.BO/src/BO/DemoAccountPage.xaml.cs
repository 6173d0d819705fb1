/*
 * Shows a Xamarin.Forms page whose content binds to the supplied view model, adding top padding,
 * shorter buttons and a visible cancel button on iOS.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DemoAccountPage : ContentPage
    {
        public DemoAccountPage(DemoAccountPageViewModel viewModel)
        {
            InitializeComponent();

            if (Device.RuntimePlatform == "iOS")
            {
                this.Padding = new Thickness(0, 20, 0, 0);

                buttonRegister.HeightRequest = 30;
                buttonCancel.HeightRequest = 30;
                buttonCancel.IsVisible = true;
            }

            // The context is set on Content, not the page, so bindings inside the content resolve
            // against viewModel.
            this.Content.BindingContext = viewModel;
        }
    }
}
