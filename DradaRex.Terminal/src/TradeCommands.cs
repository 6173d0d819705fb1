/*
 * Defines the terminal's routed commands for menus and toolbars, each published as a static
 * property and wired to handlers through class-level command bindings. Window-wide actions
 * (dialogs, exit, panel toggles, language, launching the robot editor) bind on MainWindow.
 * Commands that depend on what the user is looking at bind on DockingManager and read its
 * ActiveContent to find the selected symbol, trade item or chart. Symbol list edits go through
 * SettingsController's SymbolsOrder lists, favorites through FavoritesController, new charts
 * through ChartsController, and symbol lookups through TradeManager. Checkable commands shared by
 * several menu items take the item's CommandParameter and refresh IsChecked on each CanExecute
 * query.
 */
using DradaRex.Core;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.View;
using DradaRex.Terminal.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using WPFLocalizeExtension.Engine;
using DradaRex.Terminal.Model.Settings;
using System.Diagnostics;

namespace DradaRex.Terminal
{
    /// <summary>
    /// Has no fields. Its single instance exists only so that instance methods can act as handlers
    /// for class command bindings, which stay registered for the rest of the process.
    /// </summary>
    class TradeCommands
    {
        /// <summary>
        /// Runs before the first read of any command property, so a reference to
        /// TradeCommands.About in markup both creates every command and registers every binding.
        /// The constructed instance stays reachable through the handler delegates held by those
        /// bindings.
        /// </summary>
        static TradeCommands()
        {
            new TradeCommands();
        }

        /// <summary>
        /// Each block creates one command, stores it in its static property and registers a binding
        /// for a whole class, so every instance of that class gets the handlers. The command object
        /// is created first because the binding captures that exact instance.
        /// </summary>
        TradeCommands()
        {
            #region About

            // Window-level commands bind on MainWindow with a CanExecute lambda that always
            // answers true, so they are enabled whenever the routed query reaches the main window.
            About = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(About, About_Executed, (t, e) => e.CanExecute = true));

            #endregion
            #region Exit

            Exit = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(Exit, Exit_Executed, (t, e) => e.CanExecute = true));

            #endregion

            #region Login

            Login = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(Login, Login_Executed, (t, e) => e.CanExecute = true));

            #endregion
            #region CreateDemoAccount

            CreateDemoAccount = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(CreateDemoAccount, CreateDemoAccount_Executed, (t, e) => e.CanExecute = true));

            #endregion
            #region Options

            // Options uses a named CanExecute handler that also marks the query handled, so
            // routing stops at the main window.
            Options = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(Options, Options_Executed, Options_CanExecute));

            #endregion

            #region NewChart

            // From here on, commands that depend on the docked content bind on DockingManager.
            // These bindings are reached only when the routed command passes through a
            // DockingManager, and their handlers then look at its ActiveContent.
            NewChart = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(NewChart, NewChart_Executed, NewChart_CanExecute));

            #endregion
            #region NewOrder

            NewOrder = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(NewOrder, NewOrder_Executed, NewOrder_CanExecute));

            #endregion
            #region EditOrder

            EditOrder = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(EditOrder, EditOrder_Executed, EditOrder_CanExecute));

            #endregion
            #region SymbolHide

            SymbolHide = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(SymbolHide, SymbolHide_Executed, SymbolHide_CanExecute));

            #endregion
            #region SymbolsShowAll

            SymbolsShowAll = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(SymbolsShowAll, SymbolsShowAll_Executed, SymbolsShowAll_CanExecute));

            #endregion
            #region SymbolMoveUp

            SymbolMoveUp = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(SymbolMoveUp, SymbolMoveUp_Executed, SymbolMoveUp_CanExecute));

            #endregion
            #region SymbolMoveDown

            SymbolMoveDown = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(SymbolMoveDown, SymbolMoveDown_Executed, SymbolMoveDown_CanExecute));

            #endregion
            #region SymbolAddToFavorites

            SymbolAddToFavorites = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(SymbolAddToFavorites, SymbolAddToFavorites_Executed, SymbolAddToFavorites_CanExecute));

            #endregion

            #region ViewSymbols

            // The panel toggles bind on MainWindow and all share ViewXX_CanExecute and
            // ViewXX_Executed. Which panel they act on comes from the string CommandParameter,
            // while each command object keeps its own IsChecked flag for its menu item.
            ViewSymbols = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewSymbols, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewBOSymbols

            ViewBOSymbols = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewBOSymbols, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewFavorites

            ViewFavorites = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewFavorites, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewTickChart

            ViewTickChart = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewTickChart, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewTrade

            ViewTrade = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewTrade, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewBOPositions

            ViewBOPositions = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewBOPositions, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewSubAccounts

            ViewSubAccounts = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewSubAccounts, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewTradeHistory

            ViewTradeHistory = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewTradeHistory, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewMatLog

            ViewMatLog = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewMatLog, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewNews

            ViewNews = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewNews, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewTradeRobots

            ViewTradeRobots = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewTradeRobots, ViewXX_Executed, ViewXX_CanExecute));

            #endregion
            #region ViewTradeRobotsLog

            ViewTradeRobotsLog = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ViewTradeRobotsLog, ViewXX_Executed, ViewXX_CanExecute));

            #endregion

            #region ChartOhlc
            
            // The three chart-style commands share the ChartXX handlers and carry a ChartType
            // parameter. Separate command objects give each style its own IsChecked state.
            ChartOhlc = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartOhlc, ChartXX_Executed, ChartXX_CanExecute));

            #endregion
            #region ChartCandlestick

            ChartCandlestick = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartCandlestick, ChartXX_Executed, ChartXX_CanExecute));

            #endregion
            #region ChartFilledCandlestick

            ChartFilledCandlestick = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartFilledCandlestick, ChartXX_Executed, ChartXX_CanExecute));

            #endregion
            #region ChartZoomIn

            // Zoom in and zoom out have separate Executed handlers but share a CanExecute check.
            ChartZoomIn = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartZoomIn, ChartZoomIn_Executed, ChartZoomXX_CanExecute));

            #endregion
            #region ChartZoomOut

            ChartZoomOut = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartZoomOut, ChartZoomOut_Executed, ChartZoomXX_CanExecute));

            #endregion
            #region ChartProperties

            // ChartProperties and ChartTradeRobots reuse ChartZoomXX_CanExecute, so they are
            // enabled whenever a ChartView is the active content.
            ChartProperties = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartProperties, ChartProperties_Executed, ChartZoomXX_CanExecute));

            #endregion
            #region ChartTradeRobots

            ChartTradeRobots = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(ChartTradeRobots, ChartTradeRobots_Executed, ChartZoomXX_CanExecute));

            #endregion

            #region PeriodM1

            // Period commands follow the chart-style pattern with a HistoryPeriod parameter and
            // the shared PeriodXX handlers.
            PeriodM1 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodM1, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodM5

            PeriodM5 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodM5, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodM15

            PeriodM15 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodM15, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodM30

            PeriodM30 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodM30, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodH1

            PeriodH1 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodH1, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodH4

            PeriodH4 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodH4, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodD1

            PeriodD1 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodD1, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodW1

            PeriodW1 = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodW1, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion
            #region PeriodMN

            PeriodMN = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(DockingManager),
                new CommandBinding(PeriodMN, PeriodXX_Executed, PeriodXX_CanExecute));

            #endregion

            #region StartTradeRobotsDeveloper

            // Launching the robot editor is always enabled. Finding the executable happens at
            // execution time.
            StartTradeRobotsDeveloper = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(StartTradeRobotsDeveloper, StartTradeRobotsDeveloper_Executed, (t, e) => e.CanExecute = true));

            #endregion

            #region SetEnglishCulture

            // Both language commands share the SetUICulture handlers, and the culture name arrives
            // as the string CommandParameter.
            SetEnglishCulture = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(SetEnglishCulture, SetUICulture_Executed, SetUICulture_CanExecute));

            #endregion
            #region SetChineseCulture

            SetChineseCulture = new RoutedCheckableCommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(SetChineseCulture, SetUICulture_Executed, SetUICulture_CanExecute));

            #endregion
            #region ShowBalanceDeposit

            // The balance dialogs are always enabled and need no docked content.
            ShowBalanceDeposit = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ShowBalanceDeposit, ShowBalanceDeposit_Executed, (t, e) => e.CanExecute = true));

            #endregion
            #region ShowBalanceWithdraw

            ShowBalanceWithdraw = new RoutedUICommand();
            CommandManager.RegisterClassCommandBinding(typeof(MainWindow),
                new CommandBinding(ShowBalanceWithdraw, ShowBalanceWithdraw_Executed, (t, e) => e.CanExecute = true));
            #endregion
        }

        #region About

        /// <summary>
        /// Assigned once by the instance constructor. The private setter keeps other code from
        /// swapping a command after its binding has been registered.
        /// </summary>
        public static RoutedUICommand About { get; private set; }
        /// <summary>
        /// Opens the About dialog through a ShowDialog overload that takes the main window as
        /// owner, then marks the command handled.
        /// </summary>
        void About_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var wndAbout = new AboutWindow();
            wndAbout.ShowDialog(Application.Current.MainWindow);
            e.Handled = true;
        }

        #endregion
        #region Exit

        public static RoutedUICommand Exit { get; private set; }
        /// <summary>
        /// Closes the main window. Any further shutdown follows from that window's own closing
        /// behaviour, not from this handler.
        /// </summary>
        void Exit_Executed(object target, ExecutedRoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
            e.Handled = true;
        }

        #endregion

        #region Login

        public static RoutedUICommand Login { get; private set; }

        /// <summary>
        /// Shows the login dialog modally with the main window as Owner, so it stays above the
        /// terminal and blocks input to it until closed.
        /// </summary>
        void Login_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var wnd = new LoginWindow
            {
                Owner = Application.Current.MainWindow
            };
            wnd.ShowDialog();
            e.Handled = true;
        }

        #endregion
        #region CreateDemoAccount

        public static RoutedUICommand CreateDemoAccount { get; private set; }

        /// <summary>
        /// Same modal, owned pattern as login, for the demo-account dialog.
        /// </summary>
        void CreateDemoAccount_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var wnd = new DemoAccountWindow
            {
                Owner = Application.Current.MainWindow
            };
            wnd.ShowDialog();
            e.Handled = true;
        }

        #endregion
        #region Options

        public static RoutedUICommand Options { get; private set; }
        
        /// <summary>
        /// Always enables Options and marks the query handled, so no other binding further up the
        /// route is asked.
        /// </summary>
        void Options_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Opens the options dialog modally, owned by the main window.
        /// </summary>
        void Options_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var wndOptions = new OptionsWindow
            {
                Owner = Application.Current.MainWindow
            };
            wndOptions.ShowDialog();
            e.Handled = true;
        }

        #endregion

        #region NewChart

        /// <summary>
        /// Opens a chart for the symbol selected in either symbols list.
        /// </summary>
        public static RoutedUICommand NewChart { get; private set; }

        /// <summary>
        /// Enables the command only when a regular or binary symbols list is active and has a
        /// selection. For any other content the query is left unhandled, so it keeps routing and
        /// the command stays disabled unless another binding enables it.
        /// </summary>
        void NewChart_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            // For a class binding the sender is the DockingManager the command routed through; if
            // the cast fails, nothing is decided here.
            var dockingManager = target as DockingManager;
            
            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    e.CanExecute = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol != null;
                    e.Handled = true;
                }

                // Both type checks always run. Active content is of one type, so at most one of
                // them sets the result.
                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    e.CanExecute = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol != null;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Takes the symbol the same way CanExecute checks it, then builds a chart view and docks
        /// it as a new document tab.
        /// </summary>
        void NewChart_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
  
            if (dockingManager != null)
            {
                // Stays null when the active content is not a symbols list, and then nothing below
                // runs.
                SymbolBase symbol = null;

                if (dockingManager.ActiveContent is SymbolsView)
                {
                    symbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    symbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                }

                // The null check repeats the CanExecute condition, because the selection may have
                // changed since the last query.
                if (symbol != null)
                {
                    // Prefers the pane of the last focused document, so the chart opens next to
                    // the tab the user last worked in. The cast yields null if that document's
                    // parent is not a LayoutDocumentPane.
                    LayoutDocumentPane firstPane = null;
                    
                    if (dockingManager.Layout.LastFocusedDocument != null) firstPane = dockingManager.Layout.LastFocusedDocument.Parent as LayoutDocumentPane;
                    // Falls back to the first LayoutDocumentPane found by walking the layout tree.
                    // The code expects the layout to contain at least one such pane.
                    if (firstPane == null) firstPane = dockingManager.Layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault();
                    
                    // Every new chart starts as a filled candlestick on the H1 period.
                    // ChartsController creates and keeps the view model, whose Title and ContentId
                    // then label and identify the tab.
                    var viewModel = ChartsController.Instance.AddViewModel(symbol.Symbol, ChartType.FilledCandlestick, HistoryPeriod.H1);

                    var view = new ChartView();
                    view.SetChartViewModel(viewModel);

                    // The view is wrapped in a LayoutDocument so AvalonDock can host it as a
                    // closable tab.
                    var doc = new LayoutDocument();
                    doc.Title = viewModel.Title;
                    doc.ContentId = viewModel.ContentId;
                    doc.Content = view;
                    // Adds the document to the pane first and then activates it, which brings the
                    // new tab to the front.
                    firstPane.Children.Add(doc);
                    doc.IsActive = true;
                    // Subscribes ChartsController to the tab's Closed event so it learns when the
                    // user closes this chart.
                    doc.Closed += ChartsController.Instance.LayoutDocument_Closed;
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region NewOrder

        /// <summary>
        /// Opens an order ticket for a symbol taken from whatever the user has focused.
        /// </summary>
        public static RoutedUICommand NewOrder { get; private set; }

        /// <summary>
        /// Enables the command when the active content can yield a symbol: a selected symbol in
        /// either list, a selected trade item, a selected binary position, or a chart.
        /// </summary>
        void NewOrder_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    e.CanExecute = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol != null;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    e.CanExecute = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol != null;
                    e.Handled = true;
                }

                // A trade row is accepted as long as one is selected. The symbol lookup happens
                // only at execution time.
                if (dockingManager.ActiveContent is TradeView)
                {
                    e.CanExecute = ((TradeView)dockingManager.ActiveContent).SelectedTradeItem != null;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinaryPositionsView)
                {
                    e.CanExecute = ((BinaryPositionsView)dockingManager.ActiveContent).SelectedBinaryPosition != null;
                    e.Handled = true;
                }

                // A chart is accepted only if TradeManager can resolve its symbol key, so a chart
                // for an unknown symbol disables order entry.
                if (dockingManager.ActiveContent is ChartView)
                {
                    var symbol = ((ChartView)dockingManager.ActiveContent).ViewModel.Symbol;
                    e.CanExecute = TradeManager.Instance.FindSymbol(symbol) != null;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Resolves the symbol from the active content using the same cases CanExecute checks, then
        /// picks the ticket window by the symbol's runtime type.
        /// </summary>
        void NewOrder_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
            
            if (dockingManager != null)
            {
                SymbolBase symbol = null;

                if (dockingManager.ActiveContent is SymbolsView)
                {
                    symbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    symbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                }

                // Trade items, binary positions and chart view models carry only a symbol key, so
                // TradeManager.FindSymbol maps that key back to a SymbolBase.
                if (dockingManager.ActiveContent is TradeView)
                {
                    var tradeItem = ((TradeView)dockingManager.ActiveContent).SelectedTradeItem;
                    symbol = TradeManager.Instance.FindSymbol(tradeItem.Symbol);
                }

                if (dockingManager.ActiveContent is BinaryPositionsView)
                {
                    var pos = ((BinaryPositionsView)dockingManager.ActiveContent).SelectedBinaryPosition;
                    symbol = TradeManager.Instance.FindSymbol(pos.Symbol);
                }

                if (dockingManager.ActiveContent is ChartView)
                {
                    var viewModel = ((ChartView)dockingManager.ActiveContent).ViewModel;
                    symbol = TradeManager.Instance.FindSymbol(viewModel.Symbol);
                }
                
                // A Symbol opens OrderWindow. A BinarySymbol, checked next, opens
                // BinaryPositionWindow2. If FindSymbol returned null or another SymbolBase type,
                // neither branch runs and the command stays unhandled.
                if (symbol is Symbol)
                {
                    var wnd = new OrderWindow
                    {
                        Owner = Application.Current.MainWindow
                    };
                    wnd.Show((Symbol)symbol);
                    e.Handled = true;
                }

                // Binary symbols get the binary ticket window, owned by the main window in the
                // same way.
                if (symbol is BinarySymbol)
                {
                    var wnd = new BinaryPositionWindow2
                    {
                        Owner = Application.Current.MainWindow
                    };
                    wnd.Show((BinarySymbol)symbol);
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region EditOrder

        /// <summary>
        /// Opens an editor for an existing trade item.
        /// </summary>
        public static RoutedUICommand EditOrder { get; private set; }

        /// <summary>
        /// Enabled for a selected item in either trade view or a selected binary position. Symbol
        /// lists and charts do not take part.
        /// </summary>
        void EditOrder_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is TradeView)
                {
                    e.CanExecute = ((TradeView)dockingManager.ActiveContent).SelectedTradeItem != null;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is TradeView2)
                {
                    e.CanExecute = ((TradeView2)dockingManager.ActiveContent).SelectedTradeItem != null;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinaryPositionsView)
                {
                    e.CanExecute = ((BinaryPositionsView)dockingManager.ActiveContent).SelectedBinaryPosition != null;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Reads the selection into a single TradeItem variable. The binary position is assigned to
        /// it as well, and the windows are then chosen by runtime type.
        /// </summary>
        void EditOrder_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
 
            if (dockingManager != null)
            {
                TradeItem tradeItem = null;

                if (dockingManager.ActiveContent is TradeView)
                {
                    tradeItem = ((TradeView)dockingManager.ActiveContent).SelectedTradeItem;
                }

                if (dockingManager.ActiveContent is TradeView2)
                {
                    tradeItem = ((TradeView2)dockingManager.ActiveContent).SelectedTradeItem;
                }

                if (dockingManager.ActiveContent is BinaryPositionsView)
                {
                    tradeItem = ((BinaryPositionsView)dockingManager.ActiveContent).SelectedBinaryPosition;
                }

                // Positions and pending orders go to OrderWindow together with the item itself.
                // Any other TradeItem type that is not a BinaryPosition opens nothing.
                if (tradeItem is Position || tradeItem is PendingOrder)
                {
                    var wnd = new OrderWindow
                    {
                        Owner = Application.Current.MainWindow
                    };
                    wnd.Show(tradeItem);
                    e.Handled = true;
                }

                // A binary position opens BinaryPositionWindow2 through its BinaryPosition
                // overload.
                if (tradeItem is BinaryPosition)
                {
                    var wnd = new BinaryPositionWindow2
                    {
                        Owner = Application.Current.MainWindow
                    };
                    wnd.Show((BinaryPosition)tradeItem);
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region SymbolHide

        public static RoutedUICommand SymbolHide { get; private set; }

        /// <summary>
        /// Allows hiding a selected symbol unless its list's SymbolsOrder has exactly one entry, so
        /// the last visible symbol cannot be hidden. A count of 0 passes because an empty order
        /// stands for the full default list, which the move handlers read from TradeManager.
        /// </summary>
        void SymbolHide_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    e.CanExecute = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol != null &&
                        SettingsController.Instance.SymbolsViewSettings.SymbolsOrder.Count != 1;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    e.CanExecute = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol != null &&
                        SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder.Count != 1;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Removes the selected symbol's key from the active list's SymbolsOrder. The symbol views
        /// are expected to show only symbols listed there.
        /// </summary>
        void SymbolHide_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
            
            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var symbolsViewSettings = SettingsController.Instance.SymbolsViewSettings;
                    // An empty order is first filled with InitializeSymbolsOrder. Removing from
                    // the empty list would do nothing, so without this step the first hide would
                    // have no effect.
                    if (symbolsViewSettings.SymbolsOrder.Count == 0) symbolsViewSettings.InitializeSymbolsOrder();
                    symbolsViewSettings.SymbolsOrder.Remove(((SymbolsView)dockingManager.ActiveContent).SelectedSymbol.Symbol);
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    var symbolsViewSettings = SettingsController.Instance.BinarySymbolsViewSettings;
                    if (symbolsViewSettings.SymbolsOrder.Count == 0) symbolsViewSettings.InitializeSymbolsOrder();
                    symbolsViewSettings.SymbolsOrder.Remove(((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol.Symbol);
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region SymbolMoveUp

        /// <summary>
        /// Moves the selected symbol one place up in its list's saved order.
        /// </summary>
        public static RoutedUICommand SymbolMoveUp { get; private set; }

        /// <summary>
        /// Enabled when the selected symbol is not first. With a saved order its position is looked
        /// up by symbol key in SymbolsOrder. With an empty order the index in TradeManager's own
        /// list is used instead. A key missing from the order gives -1 and leaves the command
        /// disabled.
        /// </summary>
        void SymbolMoveUp_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var selectedSymbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;

                    if (selectedSymbol != null)
                    {
                        if (SettingsController.Instance.SymbolsViewSettings.SymbolsOrder.Count > 0)
                        {
                            e.CanExecute = SettingsController.Instance.SymbolsViewSettings.SymbolsOrder.IndexOf(selectedSymbol.Symbol) > 0;
                        }
                        else
                        {
                            // The fallback compares SymbolBase objects in TradeManager.Symbols,
                            // not keys, because no saved order exists yet.
                            e.CanExecute = TradeManager.Instance.Symbols.IndexOf(selectedSymbol) > 0;
                        }
                    }
                    // Handled is set even when nothing is selected. CanExecute then stays false
                    // and the query stops routing.
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    var selectedSymbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;

                    if (selectedSymbol != null)
                    {
                        if (SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder.Count > 0)
                        {
                            e.CanExecute = SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder.IndexOf(selectedSymbol.Symbol) > 0;
                        }
                        else
                        {
                            e.CanExecute = TradeManager.Instance.BinarySymbols.IndexOf(selectedSymbol) > 0;
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Edits SymbolsOrder in place, creating it first if empty, so the new position is kept in
        /// the view settings.
        /// </summary>
        void SymbolMoveUp_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
            
            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var symbolsViewSettings = SettingsController.Instance.SymbolsViewSettings;
                    if (symbolsViewSettings.SymbolsOrder.Count == 0) symbolsViewSettings.InitializeSymbolsOrder();

                    var selectedSymbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    // Example: with SymbolsOrder [A, B, C] and B selected, index is 1. RemoveAt(1)
                    // leaves [A, C], and Insert(0, B) gives [B, A, C].
                    var index = symbolsViewSettings.SymbolsOrder.IndexOf(selectedSymbol.Symbol);

                    // After the move, the symbol is selected again and the list refocused, so
                    // repeated MoveUp presses keep acting on the same symbol. The index guard
                    // repeats CanExecute in case the state changed.
                    if (index > 0)
                    {
                        symbolsViewSettings.SymbolsOrder.RemoveAt(index);
                        symbolsViewSettings.SymbolsOrder.Insert(index - 1, selectedSymbol.Symbol);

                        ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol = selectedSymbol;
                        ((SymbolsView)dockingManager.ActiveContent).Focus();
                    }
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    var symbolsViewSettings = SettingsController.Instance.BinarySymbolsViewSettings;
                    if (symbolsViewSettings.SymbolsOrder.Count == 0) symbolsViewSettings.InitializeSymbolsOrder();

                    var selectedSymbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    var index = symbolsViewSettings.SymbolsOrder.IndexOf(selectedSymbol.Symbol);

                    if (index > 0)
                    {
                        symbolsViewSettings.SymbolsOrder.RemoveAt(index);
                        symbolsViewSettings.SymbolsOrder.Insert(index - 1, selectedSymbol.Symbol);

                        ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol = selectedSymbol;
                        ((BinarySymbolsView)dockingManager.ActiveContent).Focus();
                    }
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region SymbolMoveDown

        /// <summary>
        /// Mirror of SymbolMoveUp that moves the selected symbol one place down.
        /// </summary>
        public static RoutedUICommand SymbolMoveDown { get; private set; }

        /// <summary>
        /// Enabled while the selected symbol's index is below the last position (Count - 1), using
        /// the saved order when it has entries and TradeManager's list otherwise.
        /// </summary>
        void SymbolMoveDown_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var selectedSymbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;

                    if (selectedSymbol != null)
                    {
                        if (SettingsController.Instance.SymbolsViewSettings.SymbolsOrder.Count > 0)
                        {
                            e.CanExecute = SettingsController.Instance.SymbolsViewSettings.SymbolsOrder.IndexOf(selectedSymbol.Symbol) <
                                SettingsController.Instance.SymbolsViewSettings.SymbolsOrder.Count - 1;
                        }
                        else
                        {
                            e.CanExecute = TradeManager.Instance.Symbols.IndexOf(selectedSymbol) < TradeManager.Instance.Symbols.Count - 1;
                        }
                    }
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    var selectedSymbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;

                    if (selectedSymbol != null)
                    {
                        if (SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder.Count > 0)
                        {
                            e.CanExecute = SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder.IndexOf(selectedSymbol.Symbol) <
                                SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder.Count - 1;
                        }
                        else
                        {
                            e.CanExecute = TradeManager.Instance.BinarySymbols.IndexOf(selectedSymbol) < TradeManager.Instance.BinarySymbols.Count - 1;
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        void SymbolMoveDown_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
 
            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var symbolsViewSettings = SettingsController.Instance.SymbolsViewSettings;
                    if (symbolsViewSettings.SymbolsOrder.Count == 0) symbolsViewSettings.InitializeSymbolsOrder();

                    var selectedSymbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    // Example: [A, B, C] with B selected gives index 1, which is below Count - 1 =
                    // 2. RemoveAt(1) leaves [A, C], and Insert(2, B) gives [A, C, B]. With C
                    // selected the index is 2, so the list is left unchanged.
                    var index = symbolsViewSettings.SymbolsOrder.IndexOf(((SymbolsView)dockingManager.ActiveContent).SelectedSymbol.Symbol);

                    // Inserting at index + 1 after the removal lands the symbol one place further
                    // down, because the removal shifted the later items up by one.
                    if (index < symbolsViewSettings.SymbolsOrder.Count - 1)
                    {
                        symbolsViewSettings.SymbolsOrder.RemoveAt(index);
                        symbolsViewSettings.SymbolsOrder.Insert(index + 1, selectedSymbol.Symbol);

                        ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol = selectedSymbol;
                        ((SymbolsView)dockingManager.ActiveContent).Focus();
                    }
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    var symbolsViewSettings = SettingsController.Instance.BinarySymbolsViewSettings;
                    if (symbolsViewSettings.SymbolsOrder.Count == 0) symbolsViewSettings.InitializeSymbolsOrder();

                    var selectedSymbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    var index = symbolsViewSettings.SymbolsOrder.IndexOf(((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol.Symbol);

                    if (index < symbolsViewSettings.SymbolsOrder.Count - 1)
                    {
                        symbolsViewSettings.SymbolsOrder.RemoveAt(index);
                        symbolsViewSettings.SymbolsOrder.Insert(index + 1, selectedSymbol.Symbol);

                        ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol = selectedSymbol;
                        ((BinarySymbolsView)dockingManager.ActiveContent).Focus();
                    }
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region SymbolsShowAll

        /// <summary>
        /// Restores the symbol list to its initial order.
        /// </summary>
        public static RoutedUICommand SymbolsShowAll { get; private set; }

        /// <summary>
        /// Enabled when TradeManager holds at least one symbol of the matching kind.
        /// </summary>
        void SymbolsShowAll_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    e.CanExecute = TradeManager.Instance.Symbols.Count > 0;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    e.CanExecute = TradeManager.Instance.BinarySymbols.Count > 0;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Calls InitializeSymbolsOrder unconditionally. This is the same routine the hide and move
        /// handlers use to fill an empty order, so the list is rebuilt rather than edited.
        /// </summary>
        void SymbolsShowAll_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
            
            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    SettingsController.Instance.SymbolsViewSettings.InitializeSymbolsOrder();
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    SettingsController.Instance.BinarySymbolsViewSettings.InitializeSymbolsOrder();
                    e.Handled = true;
                }
            }
        }

        #endregion
        #region SymbolAddToFavorites

        /// <summary>
        /// Adds the selected symbol to FavoritesController's collection.
        /// </summary>
        public static RoutedUICommand SymbolAddToFavorites { get; private set; }

        /// <summary>
        /// A regular symbol can be added only once: the query fails if any favorite already has its
        /// symbol key. For binary symbols the duplicate check uses the pair of symbol key and
        /// BinaryGameType, so one binary symbol can be a favorite once per game type.
        /// </summary>
        void SymbolAddToFavorites_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var symbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    e.CanExecute = symbol != null && FavoritesController.Instance.Favorites.FirstOrDefault(f => f.Symbol == symbol.Symbol) == null;
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    // A binary favorite needs a game type from CommandParameter. Without one the
                    // command is disabled and the query stops here.
                    if (e.Parameter == null)
                    {
                        e.CanExecute = false;
                        e.Handled = true;
                        return;
                    }

                    // The parameter is cast directly, so a binary-list menu item must pass a
                    // BinaryGameType value.
                    var gameType = (BinaryGameType)e.Parameter;

                    var symbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    e.CanExecute = symbol != null && FavoritesController.Instance.Favorites.FirstOrDefault(
                        f => f.Symbol == symbol.Symbol && f.BOGameType == gameType) == null;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Builds a FavoriteItem from the selected symbol and appends it. Duplicates are kept out
        /// only by the CanExecute check, not by this handler.
        /// </summary>
        void SymbolAddToFavorites_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;
            
            if (dockingManager != null)
            {
                if (dockingManager.ActiveContent is SymbolsView)
                {
                    var symbol = ((SymbolsView)dockingManager.ActiveContent).SelectedSymbol;
                    
                    // A regular favorite copies the current Bid and Ask, starts at the
                    // instrument's minimum volume, and is enabled only if TradeManager is
                    // connected at the moment of adding.
                    var fi = new FavoriteItem
                    {
                        IsBO = false,
                        BOGameType = BinaryGameType.None,
                        SymbolBase = symbol,
                        Symbol = symbol.Symbol,
                        Bid = symbol.Bid,
                        Ask = symbol.Ask,
                        Volume = symbol.InstrumentInfo.MinVolume,
                        IsEnabled = TradeManager.Instance.ConnectionState == ConnectionState.Connected
                    };

                    FavoritesController.Instance.Favorites.Add(fi);
                    e.Handled = true;
                }

                if (dockingManager.ActiveContent is BinarySymbolsView)
                {
                    // A missing game type marks the command handled without adding anything, so it
                    // does not route further.
                    if (e.Parameter == null)
                    {
                        e.Handled = true;
                        return;
                    }

                    var gameType = (BinaryGameType)e.Parameter;
                    var symbol = ((BinarySymbolsView)dockingManager.ActiveContent).SelectedSymbol;

                    // A binary favorite stores the game type and a fixed 60-second period. The
                    // symbol has one Price, which fills both Bid and Ask.
                    var fi = new FavoriteItem
                    {
                        IsBO = true,
                        BOGameType = gameType,
                        PeriodSeconds = 60,
                        SymbolBase = symbol,
                        Symbol = symbol.Symbol,
                        Bid = symbol.Price,
                        Ask = symbol.Price,
                        Volume = symbol.InstrumentInfo.MinVolume,
                        IsEnabled = TradeManager.Instance.ConnectionState == ConnectionState.Connected
                    };

                    FavoritesController.Instance.Favorites.Add(fi);
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region ViewSymbols

        public static RoutedCheckableCommand ViewSymbols { get; private set; }

        #endregion
        #region ViewBOSymbols

        public static RoutedCheckableCommand ViewBOSymbols { get; private set; }

        #endregion
        #region ViewFavorites

        public static RoutedCheckableCommand ViewFavorites { get; private set; }

        #endregion
        #region ViewTickChart

        public static RoutedCheckableCommand ViewTickChart { get; private set; }

        #endregion
        #region ViewTrade

        public static RoutedCheckableCommand ViewTrade { get; private set; }

        #endregion
        #region ViewBOPositions

        public static RoutedCheckableCommand ViewBOPositions { get; private set; }

        #endregion
        #region ViewSubAccounts

        public static RoutedCheckableCommand ViewSubAccounts { get; private set; }

        #endregion
        #region ViewTradeHistory

        public static RoutedCheckableCommand ViewTradeHistory { get; private set; }

        #endregion
        #region ViewMatLog

        public static RoutedCheckableCommand ViewMatLog { get; private set; }

        #endregion
        #region ViewNews

        public static RoutedCheckableCommand ViewNews { get; private set; }

        #endregion
        #region ViewTradeRobots

        public static RoutedCheckableCommand ViewTradeRobots { get; private set; }

        #endregion
        #region ViewTradeRobotsLog

        public static RoutedCheckableCommand ViewTradeRobotsLog { get; private set; }

        #endregion
        
        /// <summary>
        /// Although bound on MainWindow, it acts only when e.Source is a DockingManager and the
        /// parameter is a string. It finds the LayoutAnchorable whose ContentId equals the
        /// parameter and copies its IsVisible into the command's IsChecked, so the menu check mark
        /// follows the panel. If no panel matches, the query stays unhandled.
        /// </summary>
        void ViewXX_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = e.Source as DockingManager;
            var contentId = e.Parameter as string;

            if (dockingManager != null && contentId != null)
            {
                // SingleOrDefault throws if two anchorables share a ContentId, so ContentIds must
                // be unique in the layout.
                var view = dockingManager.Layout.Descendents().OfType<LayoutAnchorable>().SingleOrDefault(a => a.ContentId == contentId);

                if (view != null)
                {
                    ((RoutedCheckableCommand)e.Command).IsChecked = view.IsVisible;
                    e.CanExecute = true;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Toggles the panel picked by the ContentId parameter, using the same lookup as
        /// CanExecute.
        /// </summary>
        void ViewXX_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = e.Source as DockingManager;
            var contentId = e.Parameter as string;

            if (dockingManager != null && contentId != null)
            {
                var view = dockingManager.Layout.Descendents().OfType<LayoutAnchorable>().SingleOrDefault(a => a.ContentId == contentId);

                if (view != null)
                {
                    // A hidden panel is shown and a visible one hidden. A panel that is neither
                    // hidden nor visible raises an exception instead of being toggled in an
                    // arbitrary direction.
                    if (view.IsHidden)
                    {
                        view.Show();
                    }
                    else if (view.IsVisible)
                    {
                        view.Hide();
                    }
                    else
                    {
                        throw new Exception("Unknown state to toggle panel visibility");
                    }
                    e.Handled = true;
                }
            }
        }
        #region ChartOhlc

        public static RoutedCheckableCommand ChartOhlc { get; private set; }

        #endregion
        #region ChartCandlestick

        public static RoutedCheckableCommand ChartCandlestick { get; private set; }

        #endregion
        #region ChartFilledCandlestick

        public static RoutedCheckableCommand ChartFilledCandlestick { get; private set; }

        #endregion

        /// <summary>
        /// Enabled only when the parameter is a ChartType and the active content is a ChartView
        /// with a view model. IsChecked becomes true when that chart already uses the passed type,
        /// so exactly the matching style shows as checked.
        /// </summary>
        void ChartXX_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is ChartType)
            {
                var dockingManager = target as DockingManager;

                if (dockingManager != null)
                {
                    var view = dockingManager.ActiveContent as ChartView;

                    if (view != null && view.ViewModel != null)
                    {
                        ((RoutedCheckableCommand)e.Command).IsChecked = view.ViewModel.ChartType == (ChartType)e.Parameter;
                        e.CanExecute = true;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the active chart's ChartType to the parameter. A parameter of another type is
        /// ignored and the command stays unhandled.
        /// </summary>
        void ChartXX_Executed(object target, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is ChartType)
            {
                var dockingManager = target as DockingManager;

                if (dockingManager != null)
                {
                    var view = dockingManager.ActiveContent as ChartView;

                    if (view != null && view.ViewModel != null)
                    {
                        view.ViewModel.ChartType = (ChartType)e.Parameter;
                        e.Handled = true;
                    }
                }
            }
        }
        #region ChartZoomIn

        public static RoutedUICommand ChartZoomIn { get; private set; }

        #endregion
        #region ChartZoomOut

        public static RoutedUICommand ChartZoomOut { get; private set; }


        #endregion
        /// <summary>
        /// Checks only that a ChartView is active. The properties and robots handlers that share it
        /// also require a view model before they act.
        /// </summary>
        void ChartZoomXX_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                var view = dockingManager.ActiveContent as ChartView;

                if (view != null)
                {
                    e.CanExecute = true;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Zooming is delegated to the active chart view.
        /// </summary>
        void ChartZoomIn_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                var view = dockingManager.ActiveContent as ChartView;

                if (view != null)
                {
                    view.ZoomIn();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Zooming out is delegated to the active chart view in the same way.
        /// </summary>
        void ChartZoomOut_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                var view = dockingManager.ActiveContent as ChartView;

                if (view != null)
                {
                    view.ZoomOut();
                    e.Handled = true;
                }
            }
        }

        #region ChartProperties

        public static RoutedUICommand ChartProperties { get; private set; }

        /// <summary>
        /// Opens the chart properties dialog modally for the active chart.
        /// </summary>
        void ChartProperties_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                var view = dockingManager.ActiveContent as ChartView;

                if (view != null && view.ViewModel != null)
                {
                    var wnd = new ChartPropertiesWindow
                    {
                        Owner = Application.Current.MainWindow
                    };
                    // Passes the chart view model's Settings object to the window's ShowDialog
                    // overload, so the dialog works on that chart's settings.
                    wnd.ShowDialog(view.ViewModel.Settings);

                    e.Handled = true;
                }
            }
        }

        #endregion
        #region ChartTradeRobots

        public static RoutedUICommand ChartTradeRobots { get; private set; }

        /// <summary>
        /// Opens the robots window modally for the active chart.
        /// </summary>
        void ChartTradeRobots_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var dockingManager = target as DockingManager;

            if (dockingManager != null)
            {
                var view = dockingManager.ActiveContent as ChartView;

                if (view != null && view.ViewModel != null)
                {
                    var wnd = new TradeRobotsOnChartWindow
                    {
                        Owner = Application.Current.MainWindow
                    };
                    // Hands the window the whole chart view model rather than only its settings.
                    wnd.ShowDialog(view.ViewModel);

                    e.Handled = true;
                }
            }
        }

        #endregion

        #region PeriodM1

        public static RoutedCheckableCommand PeriodM1 { get; private set; }

        #endregion
        #region PeriodM5

        public static RoutedCheckableCommand PeriodM5 { get; private set; }

        #endregion
        #region PeriodM15

        public static RoutedCheckableCommand PeriodM15 { get; private set; }

        #endregion
        #region PeriodM30

        public static RoutedCheckableCommand PeriodM30 { get; private set; }

        #endregion
        #region PeriodH1

        public static RoutedCheckableCommand PeriodH1 { get; private set; }

        #endregion
        #region PeriodH4

        public static RoutedCheckableCommand PeriodH4 { get; private set; }

        #endregion
        #region PeriodD1

        public static RoutedCheckableCommand PeriodD1 { get; private set; }

        #endregion
        #region PeriodW1

        public static RoutedCheckableCommand PeriodW1 { get; private set; }
        
        #endregion
        #region PeriodMN

        public static RoutedCheckableCommand PeriodMN { get; private set; }

        #endregion

        /// <summary>
        /// Same pattern as ChartXX_CanExecute: IsChecked marks the period that equals the active
        /// chart's Period, and the command is enabled only for a chart with a view model and a
        /// HistoryPeriod parameter.
        /// </summary>
        void PeriodXX_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is HistoryPeriod)
            {
                var dockingManager = target as DockingManager;

                if (dockingManager != null)
                {
                    var view = dockingManager.ActiveContent as ChartView;

                    if (view != null && view.ViewModel != null)
                    {
                        ((RoutedCheckableCommand)e.Command).IsChecked = view.ViewModel.Period == (HistoryPeriod)e.Parameter;
                        e.CanExecute = true;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the parameter to the active chart's Period. A parameter of another type is
        /// ignored.
        /// </summary>
        void PeriodXX_Executed(object target, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is HistoryPeriod)
            {
                var dockingManager = target as DockingManager;

                if (dockingManager != null)
                {
                    var view = dockingManager.ActiveContent as ChartView;

                    if (view != null && view.ViewModel != null)
                    {
                        view.ViewModel.Period = (HistoryPeriod)e.Parameter;
                        e.Handled = true;
                    }
                }
            }
        }

        #region StartTradeRobotsDeveloper

        public static RoutedUICommand StartTradeRobotsDeveloper { get; private set; }

        /// <summary>
        /// Resolves the editor executable from the "path_robotdev" configuration value. A
        /// configured path that exists is launched as is and not rewritten. Otherwise the folders
        /// are searched and, as a last step, the user is asked through a dialog.
        /// </summary>
        void StartTradeRobotsDeveloper_Executed(object target, ExecutedRoutedEventArgs e)
        {
            string sharpDevelopFilePath = ConfigurationController.Instance.GetValue("path_robotdev");

            // Both a missing value and a file that no longer exists trigger the search.
            if (sharpDevelopFilePath == null || !File.Exists(sharpDevelopFilePath))
            {
                // Searches the 32-bit Program Files folder when it exists, otherwise the regular
                // Program Files folder. Only one of the two roots is searched.
                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)))
                    sharpDevelopFilePath = FindSharpDevelop(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
                else
                    sharpDevelopFilePath = FindSharpDevelop(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));

                // When the search finds nothing, the dialog lets the user point to the executable.
                if (sharpDevelopFilePath == null)
                {
                    var wnd = new TradeRobotsDeveloperNotFoundWindow();
                    wnd.Owner = Application.Current.MainWindow;
                    var res = wnd.ShowDialog();

                    // Closing the dialog with a false result abandons the launch without changing
                    // the configuration.
                    if (res == false) return;

                    sharpDevelopFilePath = wnd.SharpDevelopFilePath;
                }

                // A path found by searching or chosen in the dialog is saved, so later runs skip
                // the search.
                ConfigurationController.Instance.SetValue("path_robotdev", sharpDevelopFilePath);
            }
            // Launch errors, such as a file removed after the existence check, are shown in an
            // error box instead of propagating.
            try
            {
                Process.Start(sharpDevelopFilePath);
            }
            catch (Exception ex)
            {
                App.ShowMessageBoxError(ex.Message);
            }
        }
        
        /// <summary>
        /// Looks two levels deep under rootPath for a bin folder holding the executable. Example:
        /// for a directory Dir it tries rootPath\Dir\bin first, then rootPath\Dir\Sub\bin for each
        /// Sub, and returns the first hit in directory enumeration order.
        /// </summary>
        string FindSharpDevelop(string rootPath)
        {
            try
            {
                // Each top-level directory is checked before its own subdirectories, so a shallow
                // install wins over a deeper one inside the same directory.
                foreach (var dir in Directory.GetDirectories(rootPath))
                {
                    var path = dir + @"\bin\SharpDevelop.exe";
                    if (File.Exists(path)) return path;

                    foreach (var subDir in Directory.GetDirectories(dir))
                    {
                        path = subDir + @"\bin\SharpDevelop.exe";
                        if (File.Exists(path)) return path;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example a folder that cannot be read, ends the whole search.
                // The message is shown and null is returned, which sends the caller to the dialog.
                App.ShowMessageBoxError(ex.Message);
            }

            return null;
        }

        #endregion

        #region SetEnglishCulture

        public static RoutedCheckableCommand SetEnglishCulture { get; private set; }

        #endregion
        #region SetChineseCulture

        public static RoutedCheckableCommand SetChineseCulture { get; private set; }

        #endregion
        
        /// <summary>
        /// Marks a language command checked when LocalizeDictionary's current culture Name equals
        /// the culture string passed as parameter. A missing parameter leaves the command unhandled
        /// and disabled.
        /// </summary>
        void SetUICulture_CanExecute(object target, CanExecuteRoutedEventArgs e)
        {
            var culture = e.Parameter as string;

            if (culture != null)
            {
                ((RoutedCheckableCommand)e.Command).IsChecked = LocalizeDictionary.Instance.Culture.Name == culture;
                e.CanExecute = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Passes the culture name to TradeManager.SetUICulture. The check marks follow on the next
        /// CanExecute query, which compares against LocalizeDictionary's culture.
        /// </summary>
        void SetUICulture_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var culture = e.Parameter as string;

            if (culture != null)
            {
                TradeManager.Instance.SetUICulture(culture);
                e.Handled = true;
            }
        }
        
        #region ShowBalanceDeposit

        public static RoutedUICommand ShowBalanceDeposit { get; private set; }

        /// <summary>
        /// Opens the deposit dialog modally, owned by the main window.
        /// </summary>
        void ShowBalanceDeposit_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var wnd = new BalanceDepositWindow
            {
                Owner = Application.Current.MainWindow
            };
            wnd.ShowDialog();
        }

        #endregion
        #region ShowBalanceWithdraw

        public static RoutedUICommand ShowBalanceWithdraw { get; private set; }

        /// <summary>
        /// Opens the withdrawal dialog modally, owned by the main window.
        /// </summary>
        void ShowBalanceWithdraw_Executed(object target, ExecutedRoutedEventArgs e)
        {
            var wnd = new BalanceWithdrawWindow
            {
                Owner = Application.Current.MainWindow
            };
            wnd.ShowDialog();
        }

        #endregion
    }
}
