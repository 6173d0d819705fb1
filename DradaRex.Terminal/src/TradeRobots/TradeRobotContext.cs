/*
 * Gives a loaded trade robot its view of the terminal and of one chart, and is handed to the robot
 * as a remote object with an infinite lease. Trading calls go to TradeManager and block the
 * calling thread until TradeManager's callback signals a ManualResetEvent; any failure text is
 * kept for LastErrorDescription. Account, order and market-time reads go straight to
 * TerminalState. Indicator buffers the robot fills are mirrored into view buffers for the chart.
 * RefreshViewBuffers copies only changed values, does so on the UI dispatcher, and then raises
 * ViewBuffersChanged. Chart bar events clear or shift the buffers under a lock on this object, the
 * same lock TradeRobotExecutor takes around each robot run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using DradaRex.TradeRobots.Api;
using DradaRex.Terminal.Model;
using DradaRex.Core;

namespace DradaRex.Terminal.TradeRobots
{
    internal class TradeRobotContext : MarshalByRefObject, ITradeRobotContext, ITerminal, IChart
    {
        /// <summary>
        /// Holds the outcome of the latest trade call: null on success, TradeManager's failure text
        /// otherwise. OrderModify also sets its own text for an unknown ticket or a Balance/Credit
        /// entry.
        /// </summary>
        private string _lastErrorDescription;
        
        private TradeRobotDescription _robotDescription;
        private ChartViewModel _chartViewModel;
        private ChartBars _chartBars;
        // The UI thread's, which creates the context; Application.Current would need
        // PresentationFramework, which Mono does not have (nor BeginInvoke without a priority).
        private Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public event EventHandler ViewBuffersChanged;

        /// <summary>
        /// Both arrays start empty rather than null, so InitViewBuffers, RefreshViewBuffers and the
        /// bar handlers can run before CreateIndicatorBuffers.
        /// </summary>
        private ViewBuffer[] _viewBuffers = new ViewBuffer[0];
        private IndicatorBuffer[] _buffers = new IndicatorBuffer[0];

        internal TradeRobotContext(TradeRobotDescription robotDescription, ChartViewModel chartViewModel, ChartBars chartBars)
        {
            _robotDescription = robotDescription;
            _chartViewModel = chartViewModel;
            _chartBars = chartBars;

            // Subscribing here ties the indicator buffers to this chart's bar list from the moment
            // the context exists.
            _chartBars.BarsCleared += ChartBars_BarsCleared;
            _chartBars.BarsAdded += ChartBars_BarsAdded;
        }

        /// <summary>
        /// A null lease means the remoting proxy used from the robot's AppDomain does not expire
        /// while the robot runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public IAccountInfo Account
        {
            get { return TerminalState.Account; }
        }

        public IOrderInfo[] Orders
        {
            get { return TerminalState.Orders; }
        }

        public DateTime MarketTime
        {
            get { return TerminalState.MarketTime; }
        }

        /// <summary>
        /// Items are joined with no separator, and null items become the text "null": Print("a",
        /// null, 3) logs "anull3". The log write is queued on the UI dispatcher, so the robot's
        /// thread does not wait for it.
        /// </summary>
        public void Print(params object[] list)
        {
            StringBuilder sb = new StringBuilder();
            Utils.ForEach(list, obj =>
            {
                sb.Append(obj ?? "null");
            });

            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                Logger.Write(LogItemType.TradeRobot, _robotDescription.Name, sb.ToString());
            }));
        }

        /// <summary>
        /// Buy and Sell become market open requests; the four limit/stop types become pending
        /// orders that carry the expiration. Returns the new position or order id cast to int, or 0
        /// when TradeManager reports a failure. ConvertOrderType throws for any other OrderType.
        /// </summary>
        public int SendOrder(string symbol, OrderType cmd, double volume, double price, int slippage, double stoploss, double takeprofit, string comment, int magic, DateTime? expiration)
        {
            int orderId = 0;
            ManualResetEvent wait = new ManualResetEvent(false);

            TradeCommand tradeCommand = ConvertOrderType(cmd);

            if (tradeCommand == TradeCommand.Buy || tradeCommand == TradeCommand.Sell)
            {
                TradeManager.Instance.RequestOpenOrder(tradeCommand, symbol, (decimal)volume, (decimal)price,
                    (decimal)stoploss, (decimal)takeprofit, 0, comment, null, (positionInfo, dealerRequestId, failReason) =>
                {
                    if (failReason != null)
                    {
                        _lastErrorDescription = failReason;
                        orderId = 0;
                    }
                    else
                    {
                        _lastErrorDescription = null;
                        orderId = (int)positionInfo.Id;
                    }

                    wait.Set();
                });
            }
            else
            {
                TradeManager.Instance.RequestPendingOrder(tradeCommand, symbol, (decimal)volume, (decimal)price,
                    (decimal)stoploss, (decimal)takeprofit, 0, comment, expiration, null, (pendingOrderInfo, dealerRequestId, failReason) =>
                {
                    if (failReason != null)
                    {
                        _lastErrorDescription = failReason;
                        orderId = 0;
                    }
                    else
                    {
                        _lastErrorDescription = null;
                        orderId = (int)pendingOrderInfo.Id;
                    }

                    wait.Set();
                });
            }

            // Returns only after a TradeManager callback has run. The callback writes orderId
            // before Set, so the value read below is the callback's.
            wait.WaitOne();

            return orderId;
        }

        /// <summary>
        /// Closes `lots` of the position `ticket` at `price`. Returns true only when the callback
        /// reports no failure reason.
        /// </summary>
        public bool OrderClose(int ticket, double lots, double price, int slippage)
        {
            bool result = false;
            ManualResetEvent wait = new ManualResetEvent(false);

            TradeManager.Instance.RequestCloseOrder(ticket, (decimal)lots, (decimal)price, null, (positionInfo, dealerRequestId, failReason) =>
            {
                if (failReason != null)
                {
                    _lastErrorDescription = failReason;
                    result = false;
                }
                else
                {
                    _lastErrorDescription = null;
                    result = true;
                }

                wait.Set();
            });

            wait.WaitOne();

            return result;
        }
		
        /// <summary>
        /// The ticket is first looked up in TerminalState.Orders; if it is missing, no request is
        /// sent and the method returns false with "Order #N not found". For market Buy/Sell
        /// positions only the stop loss and take profit are sent. Pending orders are resent with
        /// their existing type, symbol and lots plus the new price, stops and expiration.
        /// </summary>
        public bool OrderModify(int ticket, double price, double stoploss, double takeprofit, DateTime? expiration)
        {
            bool result = false;

            IOrderInfo orderInfo = Orders.FirstOrDefault(o => o.Ticket == ticket);

            if (orderInfo != null)
            {
                ManualResetEvent wait = new ManualResetEvent(false);

                // Balance and Credit entries are not tradable and have no TradeCommand mapping.
                // They are rejected here, before ConvertOrderType could throw.
                if (orderInfo.Type == OrderType.Balance || orderInfo.Type == OrderType.Credit)
                {
                    _lastErrorDescription = "Invalid data";
                    return false;
                }

                if (orderInfo.Type == OrderType.Buy || orderInfo.Type == OrderType.Sell)
                {
                    TradeManager.Instance.RequestUpdatePosition(ticket, (decimal)stoploss, (decimal)takeprofit, 0, null, (position, dealerRequestId, failReason) =>
                    {
                        if (failReason != null)
                        {
                            _lastErrorDescription = failReason;
                            result = false;
                        }
                        else
                        {
                            _lastErrorDescription = null;
                            result = true;
                        }

                        wait.Set();
                    });

                    wait.WaitOne();
                }
                else
                {
                    TradeManager.Instance.RequestUpdatePendingOrder(ticket, ConvertOrderType(orderInfo.Type), orderInfo.Symbol, (decimal)orderInfo.Lots,
                        (decimal)price, (decimal)stoploss, (decimal)takeprofit, 0, expiration, null, (pendingOrderInfo, dealerRequestId, failReason) =>
                    {
                        if (failReason != null)
                        {
                            _lastErrorDescription = failReason;
                            result = false;
                        }
                        else
                        {
                            _lastErrorDescription = null;
                            result = true;
                        }

                        wait.Set();
                    });
                
                    wait.WaitOne();
                }
            }
            else
            {
                _lastErrorDescription = String.Format("Order #{0} not found", ticket);
            }

            return result;
        }

        /// <summary>
        /// Removes the pending order `ticket`, using the same blocking callback pattern as the
        /// other trade calls.
        /// </summary>
        public bool OrderDelete(int ticket)
        {
            bool result = false;
            ManualResetEvent wait = new ManualResetEvent(false);

            TradeManager.Instance.RequestRemovePendingOrder(ticket, null, (pendingOrderInfo, dealerRequestId, failReason) =>
            {
                if (failReason != null)
                {
                    _lastErrorDescription = failReason;
                    result = false;
                }
                else
                {
                    _lastErrorDescription = null;
                    result = true;
                }

                wait.Set();
            });

            wait.WaitOne();

            return result;
        }

        public bool GlobalVariableCheck(string name)
        {
            return false;
        }

        // Terminal implementation

        public string Symbol
        {
            get { return _chartViewModel.Symbol; }
        }

        /// <summary>
        /// Returns the chart period in minutes, for example H4 = 4 × 60 = 240 and W1 = 7 × 1440 =
        /// 10080. MN counts as 30 days, 30 × 1440 = 43200. Any unlisted period gives 0.
        /// </summary>
        public int Period
        {
            get
            {
                switch (_chartViewModel.Period)
                {
	                case HistoryPeriod.M1:    return 1;
                    case HistoryPeriod.M5:    return 5;
                    case HistoryPeriod.M10:   return 10;
                    case HistoryPeriod.M15:   return 15;
                    case HistoryPeriod.M30:   return 30;
                    case HistoryPeriod.H1:    return 60;
                    case HistoryPeriod.H2:    return 120;
                    case HistoryPeriod.H4:    return 240;
                    case HistoryPeriod.D1:    return 1440;
                    case HistoryPeriod.W1:    return 10080;
                    case HistoryPeriod.MN:   return 43200;
                    default: return 0;
                }
            }
        }

        public IBarInfo[] Bars
        {
            get { return _chartBars.Bars; }
        }

        /// <summary>
        /// Replaces all buffers with `count` fresh ones. A count of zero or less leaves the
        /// existing buffers in place and returns false. View buffers are rebuilt only when
        /// InitViewBuffers runs.
        /// </summary>
        public bool CreateIndicatorBuffers(int count)
        {
            if (count > 0)
            {
                _buffers = new IndicatorBuffer[count];

                for (int i = 0; i < count; i++)
                {
                    _buffers[i] = new IndicatorBuffer();
                }

                return true;
            }

            return false;
        }

        public string LastErrorDescription
        {
            get { return _lastErrorDescription; }
        }

        // Chart implementation

        public IndicatorBuffer[] Buffers
        {
            get { return _buffers; }
        }

        /// <summary>
        /// The executor sets this to Bars.Length after each robot run. Clearing the bars and Reinit
        /// reset it to 0, so the next run recalculates from the start.
        /// </summary>
        public int BarsCounted { get; set; }

        /// <summary>
        /// Makes one view buffer per indicator buffer whose Style is not None, in the same order;
        /// buffer styles [Line, None, Histogram] give two view buffers, for buffers 0 and 2. The
        /// existing array is reused when the count matches. Either way, name, style and colour are
        /// copied again and old points are dropped.
        /// </summary>
        public void InitViewBuffers()
        {
            List<IndicatorBuffer> notHiddenIndicatorBuffers = _buffers.Where(b => b.Style != BufferStyle.None).ToList();

            if (_viewBuffers.Length != notHiddenIndicatorBuffers.Count)
            {
                _viewBuffers = new ViewBuffer[notHiddenIndicatorBuffers.Count];

                for (int i = 0; i < notHiddenIndicatorBuffers.Count; i++)
                {
                    _viewBuffers[i] = new ViewBuffer();
                }
            }

            for (int i = 0; i < notHiddenIndicatorBuffers.Count; i++)
            {
                _viewBuffers[i].Name = notHiddenIndicatorBuffers[i].Name;
                _viewBuffers[i].BufferStyle = notHiddenIndicatorBuffers[i].Style;
                _viewBuffers[i].SetBrushColor(notHiddenIndicatorBuffers[i].Color);
                _viewBuffers[i].Points.Clear();
            }
        }

        public void RefreshViewBuffers()
        {
            // This runs later on the UI thread. The lock keeps it from overlapping bar events and
            // the executor's locked robot run.
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                lock (this)
                {
                    int bufferIndex = 0;
                    bool isViewBufferRefreshed = false;

                    // View buffer i pairs with the i-th visible indicator buffer by scanning
                    // forward from bufferIndex, which matches the order InitViewBuffers used. With
                    // styles [Line, None, Histogram], view 0 takes buffer 0, then view 1 skips
                    // buffer 1 and takes buffer 2. The loop stops early if no visible buffer is
                    // left.
                    for (int i = 0; i < _viewBuffers.Length; i++)
                    {
                        IndicatorBuffer buffer = null;

                        for (int j = bufferIndex; j < _buffers.Length; j++)
                        {
                            if (_buffers[j].Style != BufferStyle.None)
                            {
                                bufferIndex = j + 1;
                                buffer = _buffers[j];
                                break;
                            }
                        }

                        if (buffer == null)
                        {
                            break;
                        }

                        // The changed indexes are bar indexes. Each value is stored under that
                        // bar's Time. An index outside the current Bars array is skipped.
                        int[] changedIndeces = buffer.GetChangedIndexes();

                        if (changedIndeces.Length > 0)
                        {
                            foreach (int index in changedIndeces)
                            {
                                if (index >= 0 && index < _chartBars.Bars.Length)
                                {
                                    _viewBuffers[i].SetValue(_chartBars.Bars[index].Time, buffer[index]);
                                }
                            }

                            // Clearing after the copy makes the next refresh pick up only values
                            // the robot writes from now on.
                            buffer.ClearChangedIndexes();
                            isViewBufferRefreshed = true;
                        }
                    }

                    // The event fires only when at least one buffer had changes, and it fires on
                    // the UI thread.
                    if (isViewBufferRefreshed)
                    {
                        if (ViewBuffersChanged != null)
                        {
                            ViewBuffersChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }));
        }

        public ViewBuffer[] ViewBuffers
        {
            get { return _viewBuffers; }
        }

        /// <summary>
        /// Empties every indicator and view buffer and resets BarsCounted to 0, so the next robot
        /// run recomputes the whole history. The event is raised inside the lock.
        /// </summary>
        private void ChartBars_BarsCleared(object sender, EventArgs e)
        {
            lock (this)
            {
                Utils.ForEach(_buffers, b => b.Clear());
                Utils.ForEach(_viewBuffers, b => b.Clear());

                BarsCounted = 0;

                if (ViewBuffersChanged != null)
                {
                    ViewBuffersChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Each indicator buffer is shifted by the number of new bars; three added bars give
        /// Shift(3). View buffers are left alone because their points are keyed by bar time.
        /// </summary>
        private void ChartBars_BarsAdded(object sender, BarInfoEventArgs e)
        {
            lock (this)
            {
                Utils.ForEach(_buffers, b => b.Shift(e.Bars.Length));
            }
        }

        /// <summary>
        /// Maps the six trading OrderType values one-to-one; any other value reaches the throw.
        /// </summary>
        private DradaRex.Core.TradeCommand ConvertOrderType(OrderType command)
        {
            switch (command)
            {
                case OrderType.Buy: return DradaRex.Core.TradeCommand.Buy;
                case OrderType.Sell: return DradaRex.Core.TradeCommand.Sell;
                case OrderType.BuyLimit: return DradaRex.Core.TradeCommand.BuyLimit;
                case OrderType.SellLimit: return DradaRex.Core.TradeCommand.SellLimit;
                case OrderType.BuyStop: return DradaRex.Core.TradeCommand.BuyStop;
                case OrderType.SellStop: return DradaRex.Core.TradeCommand.SellStop;
            }

            throw new Exception("");
        }
    }
}
