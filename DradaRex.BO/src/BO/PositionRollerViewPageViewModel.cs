/*
 * Backs the page for one binary position roller, exposing the roller and its expiry as a period
 * description. Its stop command asks the trade manager to stop that roller and then pops the page
 * it was given from navigation.
 */
using System;

using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;

using Xamarin.Forms;

namespace DradaRex.BO
{
    public class PositionRollerViewPageViewModel : ModelBase, IDisposable
    {
        private BinaryPositionRoller _roller;

        public PositionRollerViewPageViewModel(BinaryPositionRoller roller)
            : base()
        {
            _roller = roller;
            StopCommand = new Command((page) => StopBinaryPositionRoller(page));
        }

        public Command StopCommand { get; private set; }

        public BinaryPositionRoller PositionRoller
        {
            get { return _roller; }
        }

        public string ExpiryText
        {
            get { return Utils.GetPeriodDescription(_roller.ExpirySeconds); }
        }

        private void StopBinaryPositionRoller(object page)
        {
            // The command parameter must be a Page, since it is cast to one to reach its
            // navigation stack.
            var navigation = ((Page)page).Navigation;

            App.Controller.TradeManager.RequestBinaryStopPositionRoller(_roller, (error) =>
            {
            });

            navigation.PopAsync();
        }

        public void Dispose()
        {
        }
    }
}
