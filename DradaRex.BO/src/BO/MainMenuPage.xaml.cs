using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    /// <summary>
    /// The side menu of the master-detail page; its commands live in MainMenuPageViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuPage : ContentPage
    {
        public MainMenuPage()
        {
            InitializeComponent();

            BindingContext = new MainMenuPageViewModel();
        }
    }
}
