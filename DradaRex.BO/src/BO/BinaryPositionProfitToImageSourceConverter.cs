/*
 * Maps a decimal profit to an arrow image: above zero gives the up arrow and below zero the down
 * arrow. Zero, null and any non-decimal value give the zero arrow. The three images are loaded
 * once and shared by all instances. ConvertBack throws, so the binding can only be one-way.
 */
namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using DradaRex.Core;
	using Xamarin.Forms;

	public class BinaryPositionProfitToImageSourceConverter : IValueConverter
	{
		private static ImageSource _imageArrowUp = ImageSource.FromFile("ArrowUp.png");
		private static ImageSource _imageArrowDown = ImageSource.FromFile("ArrowDown.png");
		private static ImageSource _imageArrowZero = ImageSource.FromFile("ArrowZero.png");

		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
		    if (value is decimal profit)
		    {
		        if (profit > decimal.Zero)
		        {
		            return _imageArrowUp;
		        }
		        if (profit < decimal.Zero)
		        {
		            return _imageArrowDown;
		        }
            }
			
			// else
			return _imageArrowZero;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
