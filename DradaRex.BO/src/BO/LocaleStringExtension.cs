/*
 * A XAML markup extension that looks up the resource string named by ElementName in the
 * LocaleStrings resources, using App.Culture. A null name gives null, and a lookup that throws
 * gives an empty string. ResourceManager.GetString returns null for a key it does not have.
 */
namespace DradaRex.BO
{
	using System;
	using System.Resources;
	using DradaRex.BO.Localization;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[ContentProperty("ElementName")]
	public class LocaleStringExtension : IMarkupExtension
	{
		public string ElementName { get; set; }

		public virtual object ProvideValue(IServiceProvider serviceProvider)
		{
			if(this.ElementName == null)
			{
				return null;
			}
			
			string resultValue = string.Empty;
			try
			{				
				resultValue = ResourceManager.GetString(ElementName, App.Culture);
			}
			catch(Exception)
			{
				// do nothing
			}

			return resultValue;
		}

		private static ResourceManager _resourceManager = null;
		private static ResourceManager ResourceManager
		{
			get
			{
				// The manager is created lazily on first use and then shared by all instances and
				// subclasses.
				return _resourceManager ?? (_resourceManager = new ResourceManager(typeof(LocaleStrings)));
			}
		}
	}
}
