/*
 * Lists the trade robot executors attached to one chart and lets the user start, stop, remove or
 * edit one of them. The chart is passed in through ShowDialog(chartViewModel). Each action works
 * on the grid's selected executor, delegates to the TradeRobotsController singleton, then
 * reassigns the grid's ItemsSource from the chart. OK and Cancel both just close the dialog, so
 * changes made here are not undone on Cancel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.TradeRobots;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;

namespace DradaRex.Terminal.Windows
{
    /// <summary>
    /// Interaction logic for TradeRobotsOnChartWindow.xaml
    /// </summary>
    public partial class TradeRobotsOnChartWindow : Window
    {
        private ChartViewModel _chartViewModel;

        public TradeRobotsOnChartWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use this overload rather than the parameterless ShowDialog, because the remove and
        /// start/stop handlers pass _chartViewModel to the controller.
        /// </summary>
        public bool? ShowDialog(ChartViewModel chartViewModel)
        {
            _chartViewModel = chartViewModel;
            datagridRunningTradeRobots.ItemsSource = chartViewModel.TradeRobotsExecutors;
            return ShowDialog();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void buttonRemove_Click(object sender, RoutedEventArgs e)
        {
            TradeRobotExecutor tradeRobotExecutor = datagridRunningTradeRobots.SelectedItem as TradeRobotExecutor;
            if (tradeRobotExecutor != null)
            {
                TradeRobotsController.Instance.RemoveTradeRobot(tradeRobotExecutor, _chartViewModel);
                // After the controller call, the grid is pointed at the chart's executor
                // collection again.
                datagridRunningTradeRobots.ItemsSource = _chartViewModel.TradeRobotsExecutors;
            }
        }

        private void datagridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-clicked row opens the properties editor for the selected executor by
            // reusing the button handler.
            buttonProperties_Click(sender, e);
        }

        private void buttonStartStop_Click(object sender, RoutedEventArgs e)
        {
            TradeRobotExecutor tradeRobotExecutor = datagridRunningTradeRobots.SelectedItem as TradeRobotExecutor;
            if (tradeRobotExecutor != null)
            {
                // IsRunning picks the action: a running executor is stopped, a stopped one is
                // started.
                if (tradeRobotExecutor.IsRunning)
                {
                    TradeRobotsController.Instance.StopTradeRobot(tradeRobotExecutor, _chartViewModel);
                    datagridRunningTradeRobots.ItemsSource = _chartViewModel.TradeRobotsExecutors;
                }
                else
                {
                    try
                    {
                        TradeRobotsController.Instance.StartTradeRobot(tradeRobotExecutor, _chartViewModel);
                        datagridRunningTradeRobots.ItemsSource = _chartViewModel.TradeRobotsExecutors;
                    }
                    catch (TradeRobotLoadException ex)
                    {
                        App.ShowMessageBoxError(ex.Message);
                    }
                }
            }
        }

        private void buttonProperties_Click(object sender, RoutedEventArgs e)
        {
            TradeRobotExecutor tradeRobotExecutor = datagridRunningTradeRobots.SelectedItem as TradeRobotExecutor;
            if (tradeRobotExecutor != null)
            {
                // An executor with an empty properties array gets an information message instead
                // of an empty editor window.
                if (tradeRobotExecutor.TradeRobotProperies.Length == 0) // no properties
                    App.ShowMessageBox(Strings.MSG_ThereAreNoPropertiesToEdit);
                else
                    new TradeRobotPropertiesWindow() { Owner = this }.ShowDialog(tradeRobotExecutor);
            }
        }
    }
}
