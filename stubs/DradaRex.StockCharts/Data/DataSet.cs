// Stand-in for the data classes of the amCharts stock chart for WPF (AmCharts.Windows.Stock.Data): a data set
// reads its items' dates and values from ItemsSource through the member paths; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace AmCharts.Windows.Stock.Data
{
    public enum DataItemField
    {
        Value
    }

    public class DataSet : DependencyObject
    {
        public IEnumerable ItemsSource { get; set; }

        public string DateMemberPath { get; set; }

        public string OpenMemberPath { get; set; }

        public string HighMemberPath { get; set; }

        public string LowMemberPath { get; set; }

        public string CloseMemberPath { get; set; }

        public string ValueMemberPath { get; set; }

        // The items are read from ItemsSource when asked for, so there is no copy to drop.
        public void InvalidateData()
        {
        }

        internal IEnumerable<DateTime> GetDates()
        {
            if (ItemsSource == null || DateMemberPath == null)
                yield break;
            foreach (var item in ItemsSource)
            {
                var date = TypeDescriptor.GetProperties(item)[DateMemberPath]?.GetValue(item);
                if (date is DateTime)
                    yield return (DateTime)date;
            }
        }
    }

    // Value takes the price as the caller has it (double or decimal).
    public class EventDataItem
    {
        public object Value { get; set; }

        public string Symbol { get; set; }
    }
}
