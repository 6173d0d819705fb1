namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using DradaRex.Core;
	using Xamarin.Forms;

	/// <summary>
	/// Won, lost and draw positions take the theme's up, down and draw colours; a live position
	/// the main text colour.
	/// </summary>
	public class BinaryPositionStatusToColorConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is BinaryPositionStatus status)
			{
				switch (status)
				{
					case BinaryPositionStatus.WIN:
						return App.Theme.UpColor;

					case BinaryPositionStatus.LOSS:
						return App.Theme.DownColor;

					case BinaryPositionStatus.DRAW:
						return App.Theme.DrawColor;
				}
			}

			// else
			return App.Theme.MainTextColor;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
