/*
 * Keeps the user's favorite symbols as a singleton observable collection, stored under the
 * "favorites" configuration key. It keeps the items current from TradeManager events: ticks update
 * prices, loaded symbols attach symbol objects, and connection changes enable or disable every
 * item. Any change to the collection is saved at once. Binary-option items also have their
 * expiration periods requested when they are added and after each reconnect. Load must be called
 * once after first access so that saved items are read before change tracking starts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Text;

using DradaRex.Core;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Model.Serialization;


namespace DradaRex.Terminal.Controllers
{
	internal class FavoritesController
	{
		private static FavoritesController _instance = new FavoritesController();
		private ObservableCollection<FavoriteItem> _favorites;

		/// <summary>
		/// Runs from the static field initializer, so TradeManager.Instance must be usable the
		/// first time this controller is accessed.
		/// </summary>
		private FavoritesController()
		{
			_favorites = new ObservableCollection<FavoriteItem>();
			TradeManager.Instance.Tick += this.TradeManager_Tick;
			TradeManager.Instance.SymbolsLoaded += this.TradeManager_SymbolsLoaded;
			TradeManager.Instance.ConnectionStateChanged += this.TradeManager_ConnectionStateChanged;
		}

		#region Properties

		public static FavoritesController Instance
		{
			get { return _instance; }
		}

		public ObservableCollection<FavoriteItem> Favorites
		{
			get { return _favorites; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The change handler is attached only after saved items are restored, so restoring does
		/// not fire Save or expiration requests. A missing key leaves the list empty. Calling Load
		/// twice would attach the handler twice and add the saved items again.
		/// </summary>
		public void Load()
		{
			string favoritesString = ConfigurationController.Instance.GetValue("favorites");
			if (favoritesString != null)
			{
				this.Deserialize(favoritesString);
			}

			_favorites.CollectionChanged += this.Favorites_CollectionChanged;
		}

		public void Save()
		{
			ConfigurationController.Instance.SetValue("favorites", this.Serialize());
		}

		private string Serialize()
		{
			StringBuilder favoritesString = new StringBuilder();

			XmlFavoriteItemsSerializer serializer = new XmlFavoriteItemsSerializer();
			using (StringWriter writer = new StringWriter(favoritesString))
			{
				serializer.Serialize(writer, _favorites);
			}

			return favoritesString.ToString();
		}

		private void Deserialize(string favoritesString)
		{
			using (StringReader reader = new StringReader(favoritesString))
			{
				XmlFavoriteItemsSerializer serializer = new XmlFavoriteItemsSerializer();
				_favorites.AddRange(serializer.Deserialize(reader));
			}
		}

		#endregion Methods

		#region Event Handlers

		/// <summary>
		/// Every favorite with the tick's symbol gets the new bid, ask and time. Duplicates of the
		/// same symbol are all updated.
		/// </summary>
		private void TradeManager_Tick(object sender, TickEventArgs e)
		{
			foreach (FavoriteItem favorite in _favorites.Where(f => f.Symbol == e.Symbol))
			{
				favorite.UpdatePrices(e.Bid, e.Ask, e.Time);
			}
		}

		/// <summary>
		/// Favorites whose symbol TradeManager cannot find keep whatever SymbolBase they already
		/// had.
		/// </summary>
		private void TradeManager_SymbolsLoaded(object sender, EventArgs e)
		{
			SymbolBase symbol;
			foreach (FavoriteItem favorite in _favorites)
			{
				symbol = TradeManager.Instance.FindSymbol(favorite.Symbol);
				if (symbol != null)
				{
					favorite.SymbolBase = symbol;
				}
			}
		}

		/// <summary>
		/// Items are enabled only in the Connected state. Any other state disables all of them.
		/// Expirations are fetched again only on connect, because the server can answer only then.
		/// </summary>
		private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
		{
			foreach (FavoriteItem favorite in _favorites)
			{
				favorite.IsEnabled = (e.State == ConnectionState.Connected);
			}

			if (e.State == ConnectionState.Connected)
			{
				this.RefreshExpirations();
			}
		}

		/// <summary>
		/// Save runs on every kind of change, including removal, so the stored list always matches
		/// the collection. Only additions trigger expiration requests, and only for binary-option
		/// items.
		/// </summary>
		private void Favorites_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			this.Save();

			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
			{
				foreach (FavoriteItem newItem in e.NewItems)
				{
					if (newItem.IsBO)
					{
						RefreshExpiration(newItem);
					}
				}
			}
		}

		#endregion Event Handlers

		private void RefreshExpirations()
		{
			foreach (FavoriteItem favorite in _favorites)
			{
				if (favorite.IsBO)
				{
					RefreshExpiration(favorite);
				}
			}
		}

		/// <summary>
		/// The request is asynchronous. On success the item's AllPeriodSeconds is set to the period
		/// of each returned expiration, in the same order. On error the item keeps its previous
		/// periods.
		/// </summary>
		private void RefreshExpiration(FavoriteItem item)
		{
			TradeManager.Instance.RequestBinaryExpirationInfo(item.Symbol, delegate(BinaryExpirationInfo[] expirations, Core.ErrorEventArgs error)
			{
				if (error == null)
				{
					item.AllPeriodSeconds = expirations.Select(exp => exp.PeriodSeconds).ToArray();
				}
			});
		}
	}
}
