/*
 * Shows the controller's news items newest first, and opens links clicked in the news grid through
 * a separate process.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Windows.Data;
using System.ComponentModel;

using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;

namespace DradaRex.Terminal.View
{
	/// <summary>
	/// Компонент, отображающий новости
	/// </summary>
	public partial class NewsView : UserControl
	{
		private ListCollectionView _collectionView;

		public NewsView()
		{
			InitializeComponent();

			_collectionView = new ListCollectionView( NewsController.Instance.NewsItems );
			_collectionView.SortDescriptions.Add( new SortDescription( "Time", ListSortDirection.Descending ) );

			datagridNews.ItemsSource = _collectionView;
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// Only absolute http or https links are passed to Process.Start, and any other link
			// does nothing. The event is marked handled in every case.
			if (e.Uri != null && e.Uri.IsAbsoluteUri
				&& (e.Uri.Scheme == Uri.UriSchemeHttp || e.Uri.Scheme == Uri.UriSchemeHttps))
				Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
			e.Handled = true;
		}
	}
}
