/*
 * Shows an exception's full ToString text (type, message and stack trace) in a modal dialog that
 * Close dismisses with a false result.
 */
using System;
using System.Windows;

namespace DradaRex.Terminal.Windows {

    public partial class ExceptionWindow : System.Windows.Window {

        public ExceptionWindow() {
            InitializeComponent();
        }

        public Nullable<bool> ShowDialog(Exception ex) {
            textboxMessage.Text = ex.ToString();
            return base.ShowDialog();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }
    }
}
