/*
 * Edits a trade robot executor's properties in a modal dialog opened through ShowDialog(executor).
 * OK writes the grid's properties back and reinitialises the executor; Cancel only closes the
 * dialog.
 */
using System.Windows;
using System.Windows.Controls;
using DradaRex.Terminal.TradeRobots;

namespace DradaRex.Terminal.Windows
{
    /// <summary>
    /// Interaction logic for TradeRobotPropertiesWindow.xaml
    /// </summary>
    public partial class TradeRobotPropertiesWindow : Window
    {
        private TradeRobotExecutor _robotExecutor;

        public TradeRobotPropertiesWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use this overload rather than the parameterless ShowDialog, because the OK handler
        /// relies on _robotExecutor being set.
        /// </summary>
        public bool? ShowDialog(TradeRobotExecutor robotExecutor)
        {
            _robotExecutor = robotExecutor;
            propertyGrid.TradeRobotProperties = robotExecutor.TradeRobotProperies;
            return ShowDialog();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            _robotExecutor.SetTradeRobotProperties(propertyGrid.TradeRobotProperties);
            _robotExecutor.Reinit();

            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
