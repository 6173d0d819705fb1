/*
 * Holds a color parsed from a hex string, plus a circle's center and radius, and tests whether a
 * touch point falls inside that circle.
 */
using SkiaSharp;
using Xamarin.Forms;

namespace DradaRex.BO.Controls {
    /// <summary>
    /// Item for handling position and radius
    /// </summary>
    public partial class ColorPickerItem {
        public ColorPickerItem(string hex) {
            Color = Color.FromHex(hex);
        }
        public int Radius { get; set; }
        public SKPoint Position { set; get; }
        /// <summary>
        /// Points exactly on the circle's edge do not count as touched.
        /// </summary>
        public bool IsTouched(SKPoint pt) => System.Math.Pow(pt.X - Position.X, 2) / System.Math.Pow(Radius, 2) + System.Math.Pow(pt.Y - Position.Y, 2) / System.Math.Pow(Radius, 2) < 1d;
    }
}
