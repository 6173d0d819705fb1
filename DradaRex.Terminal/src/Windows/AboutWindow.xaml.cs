/*
 * About dialog that shows the assembly version and takes its height from the current brand's
 * AboutWindowHeight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DradaRex.Terminal.Controllers;

namespace DradaRex.Terminal.Windows
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            this.InitializeComponent();

            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            this.textblockVersion.Text = "Version " + asm.GetName().Version.ToString(3);
            this.Height = BrandingController.CurrentBrand.AboutWindowHeight;
        }

        public Nullable<bool> ShowDialog(Window owner)
        {
            this.Owner = owner;
            return base.ShowDialog();
        }

        void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }
    }
}
