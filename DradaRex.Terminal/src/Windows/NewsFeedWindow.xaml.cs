/*
 * Edits a news feed's name and URL. OK stays enabled only while the URL box holds the last URL
 * validated by the news controller, either the one set through the NewsFeed property or one
 * accepted by Check. The validation callback enables OK and the name box and fills in the feed's
 * name. OK copies the name and the validated URL onto the held feed and closes with true.
 */
namespace DradaRex.Terminal.Windows
{
	using System.Windows;
	using System.Windows.Controls;

	using DradaRex.Terminal.Controllers;
	using DradaRex.Terminal.Model;

	/// <summary>
	/// Logique d'interaction pour NewsFeedWindow.xaml
	/// </summary>
	public partial class NewsFeedWindow : Window
	{
		private NewsFeed _newsFeed;

		private string _validatedUrl;

		public NewsFeedWindow()
		{
			this.InitializeComponent();

			this._newsFeed = new NewsFeed();
		}

		public NewsFeed NewsFeed
		{
			get
			{
				return this._newsFeed;
			}
			set
			{
				this._newsFeed = value;
				// A feed passed in is treated as already validated, so OK starts enabled for its
				// URL.
				this._validatedUrl = this._newsFeed.Url;

				this.buttonOk.IsEnabled = true;
				this.textboxFeedName.IsEnabled = true;
				this.textboxFeedUrl.Text = this._newsFeed.Url;
				this.textboxFeedName.Text = this._newsFeed.Name;
			}
		}

		private void textboxFeedUrl_TextChanged(object sender, TextChangedEventArgs e)
		{
			// TextChanged can fire while InitializeComponent is still building the controls,
			// before buttonOk is assigned.
			if (this.buttonOk != null)
			{
				this.buttonOk.IsEnabled = this.textboxFeedUrl.Text == this._validatedUrl;
			}
		}

		private void buttonCheck_Click(object sender, RoutedEventArgs e)
		{
			var url = this.textboxFeedUrl.Text;

			if (!string.IsNullOrWhiteSpace(url))
			{
				this.buttonCheck.IsEnabled = false;

				NewsController.Instance.ValidateNewsFeed(
					url, 
					(newsFeed, failReason) =>
					{
						this.buttonCheck.IsEnabled = true;

						if (failReason == null)
						{
							// The URL captured when the click happened becomes the validated one,
							// even if the box was edited while the check was running.
							this._validatedUrl = url;

							this.buttonOk.IsEnabled = true;
							this.textboxFeedName.IsEnabled = true;
							this.textboxFeedName.Text = newsFeed.Name;
						}
						else
                        {
							App.ShowMessageBoxError(failReason);
						}
					});
			}
		}

		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			this._newsFeed.Name = this.textboxFeedName.Text;
			// The validated URL is used rather than the box text; the two are equal whenever OK is
			// enabled through typing.
			this._newsFeed.Url = this._validatedUrl;

			this.DialogResult = true;
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
