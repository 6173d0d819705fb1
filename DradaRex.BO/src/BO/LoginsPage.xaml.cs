/*
 * Sets up a page of logins, binding its content to a view model and routing taps to that model's
 * commands. An Add toolbar item runs the new-login command, passing the page. Single taps on a
 * login or its delete control run the login or delete command, passing the gesture's parameter.
 */
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginsPage : ContentPage
    {
        private LoginsPageViewModel _loginsPageViewModel;

        public LoginsPage()
        {
            InitializeComponent();

            // Created before the toolbar item, whose Command reads NewLoginCommand from it.
            _loginsPageViewModel = new LoginsPageViewModel();

            ToolbarItems.Add(new ToolbarItem
            {
                Text = "Add",
                IconImageSource = ImageSource.FromFile("Images/Add.png"),
                Command = _loginsPageViewModel.NewLoginCommand,
                CommandParameter = this,
            });

            // Set on Content rather than the page, so only the content tree inherits the view
            // model.
            Content.BindingContext = _loginsPageViewModel;
        }

        private void Login_GestureRecognized(object sender, GestureEventArgs e)
        {
            // Gesture types other than a single tap are ignored.
            if (e.GestureType == GestureType.SingleTap)
            {
                _loginsPageViewModel.LoginCommand
                    .Execute(e.Param);
            }
        }

        private void Delete_GestureRecognized(object sender, GestureEventArgs e)
        {
            if (e.GestureType == GestureType.SingleTap)
            {
                _loginsPageViewModel.DeleteLoginCommand.Execute(e.Param);
            }
        }
    }
}
