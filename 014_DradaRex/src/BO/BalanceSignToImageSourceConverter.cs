namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using Xamarin.Forms;

	/// <summary>
	/// A deposit (positive amount) shows the up arrow, a withdrawal the down arrow, zero the zero
	/// arrow.
	/// </summary>
	public class BalanceSignToImageSourceConverter : IValueConverter
	{
		private static ImageSource _imageArrowUp = ImageSource.FromFile("ArrowUp.png");
		private static ImageSource _imageArrowDown = ImageSource.FromFile("ArrowDown.png");
		private static ImageSource _imageArrowZero = ImageSource.FromFile("ArrowZero.png");

		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is decimal amount)
			{
				if (amount > decimal.Zero)
				{
					return _imageArrowUp;
				}
				if (amount < decimal.Zero)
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
