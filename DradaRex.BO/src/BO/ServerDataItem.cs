/*
 * Wraps one server record as a list row, exposing its name, its company, a logo picked for the
 * current light or dark theme, and a background colour that follows the row's selection flag.
 */
using DradaRex.Trade.Models;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class ServerDataItem : ModelBase
    {
        private ServerData _serverData;
        private bool _isSelected;

        public ServerDataItem(ServerData serverData)
        {
            _serverData = serverData;
        }

        public ServerData ServerData { get { return _serverData; } }

        public string ServerName { get { return _serverData.Name; } }
        public string CompanyName { get { return _serverData.Company; } }

        public string UrlLogo { get { return App.Theme.IsDarkTheme ? _serverData.UrlLogoOnBlack : _serverData.UrlLogoOnWhite; } }

        public Color BackgroundColor { get { return _isSelected ? App.Theme.SelectedItemBackgroundColor : Color.Transparent; } }

        public bool IsSelected
        {
            get { return _isSelected; }
            // BackgroundColor is raised too, because its getter reads this flag; without it the
            // row would keep its old colour after a selection change.
            set 
            { 
                _isSelected = value;
                OnPropertyChanged("IsSelected");
                OnPropertyChanged("BackgroundColor");
            }
        }
    }
}
