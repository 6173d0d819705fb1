/*
 * Shows a countdown as a ring and a time label, both derived from the remaining seconds (total
 * minus current). Setting either property recomputes the ring angle and rewrites the label. Text
 * can overwrite the label until the next refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DradaRex.Terminal.Controls
{
    /// <summary>
    /// Interaction logic for RoundProgressControl.xaml
    /// </summary>
    public partial class RoundProgressControl : UserControl
    {
        /// <summary>
        /// These defaults apply until a property is set; the arc is updated only when one of the
        /// two setters runs.
        /// </summary>
        private double _totalSeconds = 60;
        private double _currentSeconds = 15;

        public RoundProgressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Total seconds
        /// </summary>
        public double TotalSeconds
        {
            get { return _totalSeconds; }
            set
            {
                // Zero or negative totals are ignored, which keeps the division in RefreshData
                // away from zero.
                if (value > 0)
                {
                    _totalSeconds = value;
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Current seconds
        /// </summary>
        public double CurrentSeconds
        {
            get { return _currentSeconds; }
            set
            {
                // Values above the total are clamped to it. For example, total 60 and value 90
                // give 60, so the start angle is 0 and the label reads "00:00".
                if (value <= _totalSeconds)
                    _currentSeconds = value;
                else
                    _currentSeconds = _totalSeconds;
                RefreshData();
            }
        }

        /// <summary>
        /// Refreshes rounded data
        /// </summary>        
        private void RefreshData()
        {
            // Example: total 60 and current 15 leave 45 s remaining, so StartAngle = 45 / 60 * 360
            // = 270 and the label reads "00:45".
            fillArc.StartAngle = (_totalSeconds - _currentSeconds) / _totalSeconds * 360;

            TimeSpan ts = TimeSpan.FromSeconds(_totalSeconds - _currentSeconds);
            // The format widens only as needed: mm:ss under an hour, hh:mm:ss under a day, and
            // dd:hh:mm:ss beyond that. Fractional seconds are dropped.
            if (ts.Days > 0)
                timeTextBlock.Text = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            else if (ts.Hours > 0)
                timeTextBlock.Text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            else
                timeTextBlock.Text = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);


        }

        /// <summary>
        /// Shows the text
        /// </summary>
        public string Text
        {
            get { return timeTextBlock.Text; }
            set { timeTextBlock.Text = value; }
        }

        /// <summary>
        /// Gets or sets the text foreground color
        /// </summary>
        public Brush TextForeground
        {
            get { return timeTextBlock.Foreground; }
            set { timeTextBlock.Foreground = value; }
        }
    }
}
