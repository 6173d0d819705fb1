/*
 * Gives each colour picker item the Xamarin.Forms colour it stands for.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls {
    public partial class ColorPickerItem {
        public Color Color { get; set; }
    }
}
