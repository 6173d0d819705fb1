/*
 * Performs the same resource lookup as its base and appends a colon to a string result, so "Price"
 * becomes "Price:". A null result is passed through unchanged.
 */
namespace DradaRex.BO
{
	using System;
	using System.Resources;
	using DradaRex.BO.Localization;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[ContentProperty("ElementName")]
	public class LocaleStringWithColonExtension :LocaleStringExtension
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			object result = base.ProvideValue(serviceProvider);

			if (result != null && result is string)
			{
				return (string)result + ":";
			}
			
			// Else
			return result;
		}	
	}
}
