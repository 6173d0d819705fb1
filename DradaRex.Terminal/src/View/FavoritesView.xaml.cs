/*
 * Keeps a panel of controls in step with the controller's favorites collection. Each added
 * favorite gets its own control whose data context is that item, and each removed favorite has its
 * controls taken off the panel. Only Add and Remove notifications are handled.
 */
using System.Collections.Specialized;
using System.Windows.Controls;

using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Controls;
using DradaRex.Terminal.Model;
using System.Collections.Generic;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Компонент, отображающий список отмеченных инструментов
    /// </summary>
    public partial class FavoritesView : UserControl
    {
        public FavoritesView()
        {
            InitializeComponent();

            // The subscription is made in the constructor, so favorites that were already in the
            // collection get no control here.
            FavoritesController.Instance.Favorites.CollectionChanged += Favorites_CollectionChanged;
        }

        private void Favorites_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UserControl userControl;

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (FavoriteItem item in e.NewItems)
                {
                    userControl = null;

                    // IsBO selects the binary-option control; every other favorite gets the
                    // ordinary symbol control.
                    if (item.IsBO)
                        userControl = new FavoriteBinarySymbolControl();
                    else
                        userControl = new FavoriteSymbolControl();

                    userControl.DataContext = item;
                    panelFavorites.Children.Add(userControl);
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                FavoriteItem favItem;
                // Matching controls are gathered first and removed after the loops, so
                // panelFavorites.Children is not changed while it is being enumerated.
                var controlList = new List<UserControl>();
                foreach (FavoriteItem item in e.OldItems)
                {
                    favItem = null;

                    foreach (UserControl control in panelFavorites.Children)
                    {
                        // A child whose data context is not a FavoriteItem yields null and never
                        // matches a removed item.
                        favItem = control.DataContext as FavoriteItem;

                        if (favItem == item)
                            controlList.Add(control);
                    }
                }

                controlList.ForEach(c => panelFavorites.Children.Remove(c));
            }
        }
    }
}
