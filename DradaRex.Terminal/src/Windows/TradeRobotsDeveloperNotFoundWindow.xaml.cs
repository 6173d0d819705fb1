/*
 * Dialog shown when the trade robot developer application cannot be found. The user can open the
 * download link or browse to an installation folder. A folder that holds the executable directly
 * or under bin is accepted: its full path goes into SharpDevelopFilePath and the dialog returns
 * true. Close returns false and leaves the path null.
 */
using System.IO;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Forms;

namespace DradaRex.Terminal.Windows
{
    /// <summary>
    /// Interaction logic for TradeRobotsDeveloperNotFoundWindow.xaml
    /// </summary>
    public partial class TradeRobotsDeveloperNotFoundWindow : Window
    {
        public string SharpDevelopFilePath { get; private set; }

        public TradeRobotsDeveloperNotFoundWindow()
        {
            InitializeComponent();
        }

        private void downloadlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // The URI is started as a shell target. Any failure is ignored, and the event then
                // stays unhandled.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch { }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void buttonBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.Description = "Please choose the folder where the Trade Robot Developer is installed.";
                // The browser starts in the 32-bit Program Files folder, and with no new-folder
                // button only existing folders can be picked.
                dlg.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
                dlg.ShowNewFolderButton = false;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var checkfile1 = Path.Combine(dlg.SelectedPath, "SharpDevelop.exe");
                    var checkfile2 = Path.Combine(dlg.SelectedPath, @"bin\SharpDevelop.exe");
                    // The folder root is checked before its bin subfolder, so the root copy wins
                    // if both exist. If neither exists, an error is shown and the dialog stays
                    // open.
                    if (File.Exists(checkfile1))
                    {
                        SharpDevelopFilePath = checkfile1;
                        DialogResult = true;
                    }
                    else if (File.Exists(checkfile2))
                    {
                        SharpDevelopFilePath = checkfile2;
                        DialogResult = true;
                    }
                    else
                        App.ShowMessageBoxError(this, "The Trade Robot Developer application not found.");
                }
            }
        }
    }
}
