/*
 * Lets the user change the price-up and price-down chart colours, the trade-items-on-chart flag,
 * the news feed list and the trade robot folder list. Window_Loaded copies the current values from
 * the settings, news and trade robot controllers into the pickers and two observable collections.
 * The button handlers change only those copies. OK writes the settings and saves them, then
 * compares each copied list with the controller's own list and applies the differences. Cancel
 * closes without writing, so the controllers keep their old state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Model;
using Forms = System.Windows.Forms;
using System.Windows.Data;


namespace DradaRex.Terminal.Windows
{
	public partial class OptionsWindow : Window
	{
		/// <summary>
		/// Working copies bound to the list boxes. They stay null until Window_Loaded runs, and
		/// every handler below relies on them.
		/// </summary>
		ObservableCollection<NewsFeed> _newsFeeds;
		ObservableCollection<string> _tradeRobotsPaths;

		public OptionsWindow ()
		{
			InitializeComponent ();
		}


		void Window_Loaded (object sender, RoutedEventArgs e)
		{
			pickerPriceUp.SelectedColor = SettingsController.Instance.GlobalSettings.PriceUpBrush.Color;
			pickerPriceDown.SelectedColor = SettingsController.Instance.GlobalSettings.PriceDownBrush.Color;
			checkboxShowTradeItemsOnChart.IsChecked = SettingsController.Instance.GlobalSettings.ShowTradeItemsOnChart;

			_newsFeeds = new ObservableCollection<NewsFeed> ();
			_newsFeeds.AddRange (NewsController.Instance.NewsFeeds);
			listboxNewsFeeds.ItemsSource = _newsFeeds;

			_tradeRobotsPaths = new ObservableCollection<string> ();
			_tradeRobotsPaths.AddRange (TradeRobotsController.Instance.TradeRobotsPaths);
			listboxTradeRobotsPaths.ItemsSource = _tradeRobotsPaths;
		}


		void buttonOk_Click (object sender, RoutedEventArgs e)
		{
			SettingsController.Instance.GlobalSettings.PriceUpBrush.Color = pickerPriceUp.SelectedColor;
			SettingsController.Instance.GlobalSettings.PriceDownBrush.Color = pickerPriceDown.SelectedColor;
			// Reading Value assumes a two-state checkbox, since a null IsChecked has no value.
			SettingsController.Instance.GlobalSettings.ShowTradeItemsOnChart = checkboxShowTradeItemsOnChart.IsChecked.Value;
			SettingsController.Instance.Save ();

			// News
			var commonNewsFeeds = NewsController.Instance.NewsFeeds.ToList ();
			// Reconcile by Name and Url. Example: the controller has A and B, and the window has A
			// and C. A is matched and struck from commonNewsFeeds, and C is added. B is left over
			// and gets removed. An edited feed with a changed Url does not match, so the old one
			// is removed and the new one added.
			_newsFeeds.ToList ().ForEach (newsFeed =>
			{
				NewsFeed newsFeedFound = commonNewsFeeds.FirstOrDefault (f => f.Name == newsFeed.Name && f.Url == newsFeed.Url);
				if (newsFeedFound != null)
				{
					commonNewsFeeds.Remove (newsFeedFound);
				}
				else
				{
					NewsController.Instance.AddNewsFeed (newsFeed);
				}
			});

			commonNewsFeeds.ForEach (f => NewsController.Instance.RemoveNewsFeed (f));

			var commonTradeRobotsPaths = TradeRobotsController.Instance.TradeRobotsPaths.ToList ();
			_tradeRobotsPaths.ToList ().ForEach (path =>
			{
				// Paths match ignoring case, so "C:\Bots" in the window matches "c:\bots" in the
				// controller and nothing is added.
				string pathFound = commonTradeRobotsPaths.FirstOrDefault (p => string.Compare (p, path, true) == 0);
				if (pathFound != null)
				{
					commonTradeRobotsPaths.Remove (pathFound);
				}
				else
				{
					TradeRobotsController.Instance.TradeRobotsPaths.Add (path);
				}
			});

			// Whatever is still unmatched was deleted or replaced in the window.
			commonTradeRobotsPaths.ForEach (p => TradeRobotsController.Instance.TradeRobotsPaths.Remove (p));

			// Setting DialogResult closes the dialog and makes ShowDialog return true to the
			// caller.
			DialogResult = true;
		}


		void buttonCancel_Click (object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}


		void buttonAddNewsFeed_Click (object sender, RoutedEventArgs e)
		{
			var wnd = new NewsFeedWindow ();
			wnd.Owner = this;
			// ShowDialog returns a nullable bool, so only an explicit true counts as accepted.
			if (wnd.ShowDialog () == true)
			{
				_newsFeeds.Add (wnd.NewsFeed);
			}
		}


		void buttonEditNewsFeed_Click (object sender, RoutedEventArgs e)
		{
			var newsFeed = listboxNewsFeeds.SelectedItem as NewsFeed;
			if (newsFeed != null)
			{
				var wnd = new NewsFeedWindow ();
				// The window edits a copy: the feed itself is also the news controller's, and OK
				// saves an edited feed as a new one in place of the old.
				wnd.NewsFeed = new NewsFeed { Name = newsFeed.Name, Url = newsFeed.Url };
				wnd.Owner = this;
				if (wnd.ShowDialog () == true)
				{
					// The copy takes the original's slot, so the list order is kept.
					_newsFeeds[_newsFeeds.IndexOf (newsFeed)] = wnd.NewsFeed;
				}
			}
		}


		void buttonDeleteNewsFeed_Click (object sender, RoutedEventArgs e)
		{
			var newsFeed = listboxNewsFeeds.SelectedItem as NewsFeed;
			if (newsFeed != null)
			{
				string msg = string.Format (Strings.MSG_DeleteNewsFeed, newsFeed.Name);
				if (MessageBox.Show (msg, Strings.GEN_Confirmation, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					_newsFeeds.Remove (newsFeed);
				}
			}
		}


		void buttonAddTradeRobotsPath_Click (object sender, RoutedEventArgs e)
		{
			using (var dlgFolder = new Forms.FolderBrowserDialog ())
			{
				dlgFolder.SelectedPath = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
				dlgFolder.ShowNewFolderButton = false;
				if (dlgFolder.ShowDialog () == Forms.DialogResult.OK)
				{
					// Duplicates are rejected ignoring case, and the list is left unchanged.
					if (_tradeRobotsPaths.FirstOrDefault (path => string.Compare(path, dlgFolder.SelectedPath, true) == 0) != null)
					{
						MessageBox.Show (Strings.MSG_DirectoryAlreadyInTheList, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return;
					}

					_tradeRobotsPaths.Add (dlgFolder.SelectedPath);
				}
			}
		}


		void buttonEditTradeRobotsPath_Click (object sender, RoutedEventArgs e)
		{
			// Entry 0 is the predefined folder. With no selection SelectedIndex is -1 and neither
			// branch runs.
			if (listboxTradeRobotsPaths.SelectedIndex == 0)
			{
				// Predefined path can not be changed
				MessageBox.Show (Strings.MSG_PredefinedDirectoryCanNotBeChanged, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			else if (listboxTradeRobotsPaths.SelectedIndex > 0)
			{
				using (var dlgFolder = new Forms.FolderBrowserDialog ())
				{
					dlgFolder.SelectedPath = listboxTradeRobotsPaths.SelectedItem as string;
					dlgFolder.ShowNewFolderButton = false;
					if (dlgFolder.ShowDialog () == Forms.DialogResult.OK)
					{
						// The selected entry takes part in this check too, so picking the same
						// folder again shows the duplicate message.
						if (_tradeRobotsPaths.FirstOrDefault (path => string.Compare (path, dlgFolder.SelectedPath, true) == 0) != null)
						{
							MessageBox.Show (Strings.MSG_DirectoryAlreadyInTheList, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
							return;
						}

						_tradeRobotsPaths [listboxTradeRobotsPaths.SelectedIndex] = dlgFolder.SelectedPath;
						// The default view is refreshed after the slot is replaced, and then the
						// new path is reselected.
						CollectionViewSource.GetDefaultView (listboxTradeRobotsPaths.ItemsSource).Refresh ();
						listboxTradeRobotsPaths.SelectedItem = dlgFolder.SelectedPath;
					}
				}
			}
		}


		void buttonDeleteTradeRobotsPath_Click (object sender, RoutedEventArgs e)
		{
			if (listboxTradeRobotsPaths.SelectedIndex == 0)
			{
				// Predefined path can not be removed
				MessageBox.Show (Strings.MSG_PredefinedDirectoryCanNotBeChanged, Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			else if (listboxTradeRobotsPaths.SelectedIndex > 0)
			{
				// Removes the first entry equal to the selected string. The case-insensitive
				// checks on add and edit keep such entries unique.
				_tradeRobotsPaths.Remove (listboxTradeRobotsPaths.SelectedItem as string);
			}
		}
	}
}
