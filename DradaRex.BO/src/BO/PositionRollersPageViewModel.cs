/*
 * Backs the list of binary position rollers, which lives in the trade manager's shared collection
 * and not in this view model. A handler on that collection's changes raises
 * ShowPositionRollersList, so the list shows only while it has items. Dispose must be called to
 * remove that handler. Picking a roller pushes a view page built around it.
 */
using System;
using System.Collections.ObjectModel;

using DradaRex.Trade.Models;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;

namespace DradaRex.BO
{
    public class PositionRollersPageViewModel : ModelBase, IDisposable
    {
        public PositionRollersPageViewModel()
            : base()
        {
            App.Controller.TradeManager.BinaryPositionRollers.CollectionChanged += TradeManager_BinaryPositionRollers_CollectionChanged;
        }

        private void TradeManager_BinaryPositionRollers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the flag is raised here; the collection notifies bound lists of its own
            // changes.
            OnPropertyChanged("ShowPositionRollersList");
        }

        public ObservableCollection<DradaRex.Trade.Models.BinaryPositionRoller> BinaryPositionRollers
        {
            get { return App.Controller.TradeManager.BinaryPositionRollers; }
        }

        public bool ShowPositionRollersList
        {
            get { return App.Controller.TradeManager.BinaryPositionRollers.Count > 0; }
        }

        public void DoViewPositionRoller(DradaRex.Trade.Models.BinaryPositionRoller roller, INavigation navigation)
        {
            navigation.PushAsync(new PositionRollerViewPage(new PositionRollerViewPageViewModel(roller)));
        }

        public void Dispose()
        {
            App.Controller.TradeManager.BinaryPositionRollers.CollectionChanged -= TradeManager_BinaryPositionRollers_CollectionChanged;
        }
    }
}
