using System;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    public partial class ColorPickerPopup : PopupPage
    {
        /// <summary>
        /// Called with the picked colour before the popup closes.
        /// </summary>
        public Action<Color> OnAction { get; set; }
    }
}
