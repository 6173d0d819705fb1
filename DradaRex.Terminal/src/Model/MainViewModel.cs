/*
 * Singleton that builds each terminal view exactly once and exposes the instances as read-only
 * properties, so every consumer binds to the same view objects.
 */
using DradaRex.Terminal.View;

namespace DradaRex.Terminal.Model
{
    class MainViewModel
    {
        #region Static Fields

        /// <summary>
        /// Set by the static field initializer, so every view is constructed before Instance first
        /// returns. If any view constructor throws, every later use of this type throws
        /// TypeInitializationException.
        /// </summary>
        private static MainViewModel _instance = new MainViewModel();

        #endregion

        #region Static Properties

        public static MainViewModel Instance
        {
            get { return _instance; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Private, so Instance is the only way to reach the views. While this constructor runs,
        /// _instance is still null, so no view constructor may read MainViewModel.Instance.
        /// </summary>
        private MainViewModel()
        {
            SymbolsView = new SymbolsView();
            BinarySymbolsView = new BinarySymbolsView();

            FavoritesView = new FavoritesView();
            TickChartView = new TickChartView();

            TradeView = new TradeView();
            BinaryPositionsView = new BinaryPositionsView();
            SubAccountsView = new SubAccountsView();

            TradeHistoryView = new TradeHistoryView();
            MatLogView = new MatLogView();

            NewsView = new NewsView();

            TradeRobotsView = new TradeRobotsView();
            TradeRobotsLogView = new TradeRobotsLogView();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setters are private and only the constructor assigns them, so these references never
        /// change afterwards.
        /// </summary>
        public SymbolsView SymbolsView { get; private set; }
        public BinarySymbolsView BinarySymbolsView { get; private set; }
        public FavoritesView FavoritesView { get; private set; }
        public TickChartView TickChartView { get; private set; }
        public TradeView TradeView { get; private set; }
        public BinaryPositionsView BinaryPositionsView { get; private set; }
        public SubAccountsView SubAccountsView { get; private set; }
        public TradeHistoryView TradeHistoryView { get; private set; }
        public MatLogView MatLogView { get; private set; }
        public NewsView NewsView { get; private set; }
        public TradeRobotsView TradeRobotsView { get; private set; }
        public TradeRobotsLogView TradeRobotsLogView { get; private set; }

        #endregion
    }
}
