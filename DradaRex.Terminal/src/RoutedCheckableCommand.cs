using System.ComponentModel;
using System.Windows.Input;

namespace DradaRex.Terminal
{
    /// <summary>
    /// A routed command whose CanExecute handler also sets a check mark, which menu items bind to.
    /// </summary>
    public class RoutedCheckableCommand : RoutedUICommand, INotifyPropertyChanged
    {
        bool _isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }
    }
}
