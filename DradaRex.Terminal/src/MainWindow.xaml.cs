/*
 * Runs the terminal's main window. The constructor restores saved window geometry; the Loaded
 * handler then restores charts, rebuilds the docking layout from configuration or from an embedded
 * default, loads settings and favorites, starts news and robots, and queues a login or
 * demo-account command. Docked panes are tied to content by ContentId strings. Fixed "view:" ids
 * map to single view instances held by MainViewModel, and "chart:" ids get a new ChartView for a
 * view model found by the charts controller. On closing, the layout, charts, window rectangle and
 * state are written back to the configuration store and robots stop.
 */
namespace DradaRex.Terminal
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using DradaRex.Terminal.Controllers;
    using DradaRex.Terminal.Localization;
    using DradaRex.Terminal.Model;
    using DradaRex.Terminal.View;
    using Xceed.Wpf.AvalonDock;
    using Xceed.Wpf.AvalonDock.Layout;
    using Xceed.Wpf.AvalonDock.Layout.Serialization;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        public MainWindow()
        {
            // This builds the XAML tree, including the dockingManager that the layout methods use,
            // so it has to run before anything else here.
            this.InitializeComponent();

            // set minimum window size
            Width = 900;
            // These sizes are only defaults. RestoreWindow runs next and overwrites them when a
            // saved rectangle parses. The minimums stay in force, and WPF lets MinWidth and
            // MinHeight win over a smaller Width or Height.
            MinWidth = 800;

            Height = 600;
            MinHeight = 600;

            // restore location and size
            this.RestoreWindow();

            this.Loaded += this.MainWindow_Loaded;
            // Pane titles are re-read from the localized resources whenever the trade manager
            // reports a UI culture change.
            TradeManager.Instance.UICultureChanged += this.TradeManager_UICultureChanged;
        }
        #endregion

        #region Private Methods

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Charts are loaded before the layout because the layout callback looks up "chart:"
            // ids in the charts controller.
            this.LoadCharts();
            this.LoadLayout();
            this.LoadSettings();
            this.LoadFavorites();

            // start News
            NewsController.Instance.Start();

            // start Robots
            TradeRobotsController.Instance.Start();

            // attempt login
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // This runs from the dispatcher queue, after the Loaded handler has returned and
                // the layout has been applied. Without a saved login, a demo account is created on
                // every start. The window is the target: with none, a routed command goes to the
                // focused element, and at start nothing may have focus yet.
                if (ConfigurationController.Instance.LoginSaved)
                {
                    TradeCommands.Login.Execute(null, this);
                }
                else
                {
                    // create new demo account
                    TradeCommands.CreateDemoAccount.Execute(null, this);
                }
            }));
        }

        private void TradeManager_UICultureChanged(object sender, EventArgs e)
        {
            // ToList takes a snapshot of the anchorable panes. Only anchorables are retitled;
            // document panes such as charts keep the titles taken from their view models.
            var panes = dockingManager.Layout.Descendents().OfType<LayoutAnchorable>().ToList();
            foreach (var pane in panes)
            {
                // The Strings properties resolve for the current UI culture. For example, the pane
                // with ContentId "view:News" gets the new PANE_News text, while any id not listed
                // here keeps its old title.
                switch (pane.ContentId)
                {
                    case "view:Symbols":
                        pane.Title = Strings.PANE_Symbols;
                        break;
                    case "view:BOSymbols":
                        pane.Title = Strings.PANE_BinaryOptions;
                        break;
                    case "view:Favorites":
                        pane.Title = Strings.PANE_Favorites;
                        break;
                    case "view:TickChart":
                        pane.Title = Strings.PANE_TickChart;
                        break;
                    case "view:Trade":
                        pane.Title = Strings.PANE_Trade;
                        break;
                    case "view:BOPositions":
                        pane.Title = Strings.PANE_BOPositions;
                        break;
                    case "view:SubAccounts":
                        pane.Title = Strings.PANE_SubAccounts;
                        break;
                    case "view:TradeHistory":
                        pane.Title = Strings.PANE_TradeHistory;
                        break;
                    case "view:MatLog":
                        pane.Title = Strings.PANE_MatLog;
                        break;
                    case "view:News":
                        pane.Title = Strings.PANE_News;
                        break;
                    case "view:TradeRobots":
                        pane.Title = Strings.PANE_TradeRobots;
                        break;
                    case "view:TradeRobotsLog":
                        pane.Title = Strings.PANE_TradeRobotsLog;
                        break;
                }
            }
        }

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            var toolBar = sender as ToolBar;
            // In the standard WPF ToolBar template, the part named OverflowGrid holds the overflow
            // toggle. Collapsing it hides the dropdown arrow. If a custom template has no such
            // part, the toolbar is left as is.
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // save layout
            var layoutSerializer = new XmlLayoutSerializer(this.dockingManager);
            // The layout is serialized to an in-memory XML string and stored under "layout", the
            // key LoadLayout reads. Once this key holds a value, the embedded default layout is
            // skipped on the next start.
            StringBuilder layoutSb = new StringBuilder();
            using (StringWriter stringWriter = new StringWriter(layoutSb))
            {
                layoutSerializer.Serialize(stringWriter);
            }

            // store layout
            ConfigurationController.Instance.SetValue("layout", layoutSb.ToString());

            // save charts
            ConfigurationController.Instance.SetValue("charts", ChartsController.Instance.Serialize());

            // save window pos, width, height
            Rect winRect = new Rect(new Point(this.Left, this.Top), new Size(this.Width, this.Height));
            // Invariant formatting gives fixed separators, so Rect.Parse in RestoreWindow reads
            // the value back under any culture. For example, Left 100, Top 50, Width 1200 and
            // Height 800 are stored as "100,50,1200,800".
            ConfigurationController.Instance.SetValue("mainwindowpos", winRect.ToString(CultureInfo.InvariantCulture));
            // The state is stored by enum name, for example "Maximized", which Enum.TryParse turns
            // back into the value.
            ConfigurationController.Instance.SetValue("mainwindowstate", this.WindowState.ToString());

            // save favorites
            FavoritesController.Instance.Save();
            // Robots are stopped only after all state has been written.
            TradeRobotsController.Instance.Stop();
        }

        private void RestoreWindow()
        {
            // The null checks below treat a key that has no stored value as null.
            string winRectStr = ConfigurationController.Instance.GetValue("mainwindowpos");
            string winStateStr = ConfigurationController.Instance.GetValue("mainwindowstate");

            if (winRectStr != null)
            {
                // A malformed rectangle makes Rect.Parse throw. The empty catch then keeps the
                // constructor's sizes and the XAML startup location, because WindowStartupLocation
                // is only switched to Manual after a successful parse.
                try
                {
                    Rect winRect = Rect.Parse(winRectStr);
                    this.WindowStartupLocation = WindowStartupLocation.Manual;
                    this.Left = winRect.Left;
                    this.Top = winRect.Top;
                    this.Width = winRect.Width;
                    this.Height = winRect.Height;
                }
                catch
                {
                }
            }

            if (winStateStr != null)
            {
                WindowState state = WindowState.Normal;
                // If the text is not a WindowState name, TryParse leaves state at its default,
                // Normal. So "Maximized" restores maximized, and "Bogus" opens normal.
                Enum.TryParse(winStateStr, out state);
                this.WindowState = state;
            }
            else
            {
                // With no stored state, the window opens maximized.
                this.WindowState = WindowState.Maximized;
            }
        }

        private void LoadCharts()
        {
            string chartsString = ConfigurationController.Instance.GetValue("charts");

            if (chartsString != null)
            {
                // Chart definitions are handed back to the charts controller only when a value was
                // stored.
                ChartsController.Instance.Deserialize(chartsString);
            }
        }

        private void LoadLayout()
        {
            // get user settings first
            string layout = ConfigurationController.Instance.GetValue("layout");

            if (layout == null)
            {
                // load default layout
                Assembly asm = Assembly.GetExecutingAssembly();
                // The manifest resource name is the namespace prefix plus the current brand's
                // layout resource name, so each brand can ship its own default arrangement.
                string rn = "DradaRex.Terminal.Resources." + BrandingController.CurrentBrand.DefaultLayoutResourceName;
                if (rn != null)
                {
                    using (Stream s = asm.GetManifestResourceStream(rn))
                    {
                        using (StreamReader sr = new StreamReader(s))
                        {
                            layout = sr.ReadToEnd();
                        }
                    }
                }
            }

            // load layout
            this.ApplyLayout(layout);
        }

        private void ApplyLayout(string layoutString)
        {
            // load layout
            if (layoutString != null)
            {
                // The serializer cannot create view objects from XML. This callback runs for each
                // content element and supplies the actual content by ContentId.
                XmlLayoutSerializer layoutSerializer = new XmlLayoutSerializer(this.dockingManager);
                layoutSerializer.LayoutSerializationCallback += (s, e) =>
                    {
                        // Content arrives already set when the serializer matched this ContentId
                        // to content in the layout being replaced. That content is reused as is.
                        if (e.Content != null)
                        {
                            return;
                        }

                        if (e.Model.ContentId == "view:Symbols")
                        {
                            // Each fixed view is one shared instance from MainViewModel, so
                            // applying a layout again moves the same view object rather than
                            // creating a second one.
                            e.Content = MainViewModel.Instance.SymbolsView;
                            return;
                        }

                        if (e.Model.ContentId == "view:BOSymbols")
                        {
                            e.Content = MainViewModel.Instance.BinarySymbolsView;
                            return;
                        }

                        if (e.Model.ContentId == "view:Favorites")
                        {
                            e.Content = MainViewModel.Instance.FavoritesView;
                            return;
                        }

                        if (e.Model.ContentId == "view:TickChart")
                        {
                            e.Content = MainViewModel.Instance.TickChartView;
                            return;
                        }

                        if (e.Model.ContentId == "view:Trade")
                        {
                            e.Content = MainViewModel.Instance.TradeView;
                            return;
                        }

                        if (e.Model.ContentId == "view:BOPositions")
                        {
                            e.Content = MainViewModel.Instance.BinaryPositionsView;
                            return;
                        }

                        if (e.Model.ContentId == "view:SubAccounts")
                        {
                            e.Content = MainViewModel.Instance.SubAccountsView;
                            return;
                        }

                        if (e.Model.ContentId == "view:TradeHistory")
                        {
                            e.Content = MainViewModel.Instance.TradeHistoryView;
                            return;
                        }

                        if (e.Model.ContentId == "view:MatLog")
                        {
                            e.Content = MainViewModel.Instance.MatLogView;
                            return;
                        }

                        if (e.Model.ContentId == "view:News")
                        {
                            e.Content = MainViewModel.Instance.NewsView;
                            return;
                        }

                        if (e.Model.ContentId == "view:TradeRobots")
                        {
                            e.Content = MainViewModel.Instance.TradeRobotsView;
                            return;
                        }

                        if (e.Model.ContentId == "view:TradeRobotsLog")
                        {
                            e.Content = MainViewModel.Instance.TradeRobotsLogView;
                            return;
                        }

                        // Chart documents get a fresh ChartView bound to the stored view model.
                        // The pane title comes from that view model, and the Closed subscription
                        // lets the charts controller react when the document is closed. If no view
                        // model matches, the pane is left without content.
                        if (e.Model.ContentId.StartsWith("chart:"))
                        {
                            var chartViewModel = ChartsController.Instance.FindViewModel(e.Model.ContentId);
                            if (chartViewModel != null)
                            {
                                ChartView chartView = new ChartView();
                                chartView.SetChartViewModel(chartViewModel);
                                e.Content = chartView;
                                e.Model.Title = chartViewModel.Title;
                                e.Model.Closed += ChartsController.Instance.LayoutDocument_Closed;
                            }
                        }
                    };

                using (StringReader textReader = new StringReader(layoutString))
                {
                    // Deserializing replaces the docking manager's current layout, and the
                    // callback above fires during this call.
                    layoutSerializer.Deserialize(textReader);
                }
            }
        }

        private void LoadSettings()
        {
            SettingsController.Instance.Load();
        }

        private void LoadFavorites()
        {
            FavoritesController.Instance.Load();
        }

        /// <summary>
        /// This resets the docking layout to the brand default. It closes open documents first so
        /// that their Closed handlers run, then clears the chart view models, then applies the
        /// embedded layout. The stored "layout" value is not changed here; OnClosing later saves
        /// whatever layout is current.
        /// </summary>
        private void LayoutDefault_Click(object sender, RoutedEventArgs e)
        {
            // close all open documents
            var documentPanes = dockingManager.Layout.Descendents().OfType<LayoutDocumentPane>().ToList();
            foreach (var pane in documentPanes)
            {
                // ToList copies the children first because Close removes each document from the
                // collection being looped over.
                pane.Children.ToList().ForEach(ch => ch.Close());
            }

            // remove documents viewmodels
            ChartsController.Instance.ResetViewModels();

            // load default layout
            Assembly asm = Assembly.GetExecutingAssembly();
            // This builds the same resource name as LoadLayout. The text goes straight to
            // ApplyLayout, bypassing the configuration lookup.
            string rn = "DradaRex.Terminal.Resources." + BrandingController.CurrentBrand.DefaultLayoutResourceName;
            if (rn != null)
            {
                using (Stream s = asm.GetManifestResourceStream(rn))
                {
                    using (StreamReader sr = new StreamReader(s))
                    {
                        string layout = sr.ReadToEnd();
                        this.ApplyLayout(layout);
                    }
                }
            }
        }
        #endregion
    }
}
