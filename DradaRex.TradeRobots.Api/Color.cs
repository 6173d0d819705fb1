/*
 * Holds an ARGB colour as four bytes, writes it as eight hex digits with alpha first, and lets the
 * attached converter parse that text back, so a colour saved as a string returns with the same
 * bytes.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// A colour that crosses domains by value and is saved with the chart as "#AARRGGBB".
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ColorConverter))]
    public struct Color
    {
        /// <summary>
        /// Outside code cannot set these fields, so a colour is built only through FromArgb or
        /// FromRgb, or as default(Color) with all four bytes zero.
        /// </summary>
        private byte _a, _r, _g, _b;

        public byte A { get { return _a; } }

        public byte R { get { return _r; } }

        public byte G { get { return _g; } }

        public byte B { get { return _b; } }

        internal static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { _a = a, _r = r, _g = g, _b = b };
        }

        /// <summary>
        /// An opaque colour.
        /// </summary>
        public static Color FromRgb(byte r, byte g, byte b)
        {
            return FromArgb(255, r, g, b);
        }

        public override string ToString()
        {
            // Each byte becomes two upper-case hex digits, e.g. A=255, R=0, G=128, B=10 gives
            // "#FF00800A".
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", _a, _r, _g, _b);
        }
    }

    /// <summary>
    /// Reads back what Color.ToString writes.
    /// </summary>
    public class ColorConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;

            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // The '#' is optional, and the shifts below take the top byte as alpha, so six digits
            // such as "FF0000" parse with alpha 0; text that is not hex, or more than eight
            // digits, makes uint.Parse throw.
            uint argb = uint.Parse(text.Trim().TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture);

            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
