using Acr.UserDialogs;
using DradaRex.Net.Tcp;
using DradaRex.Trade;

namespace DradaRex.BO.Android
{
    /// <summary>
    /// The platform's services for the app: one trade manager over the TCP client, the dialog
    /// service and the display metrics the host reads from its screen.
    /// </summary>
    public class ApplicationController : IApplicationController
    {
        public ApplicationController(float displayDensity, float displayDpi)
        {
            TradeManager = new TradeManager(new TcpTradeClient());
            UserDialogService = UserDialogs.Instance;
            DisplayDensity = displayDensity;
            DisplayDpi = displayDpi;
        }

        public TradeManager TradeManager { get; private set; }
        public IUserDialogs UserDialogService { get; private set; }
        public float DisplayDensity { get; private set; }
        public float DisplayDpi { get; private set; }
    }
}
