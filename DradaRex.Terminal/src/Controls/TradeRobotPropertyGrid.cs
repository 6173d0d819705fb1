/*
 * Builds a two-column WPF grid of labels and editors whenever TradeRobotProperties is set, and
 * keeps one reader function per property in the same order as the array. The getter runs each
 * reader against the property's current value and writes the result back into the same array, so
 * every read commits what the editors now hold. Setting null shows an empty grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DradaRex.Terminal.TradeRobots;

namespace DradaRex.Terminal.Controls
{
    /// <summary>
    /// Edits a robot's properties: one row per property with its display name and an editor, a
    /// check box for bool, a list for an enum and a text box for any other type. Reading
    /// TradeRobotProperties takes the edited values back; a text that does not convert to the
    /// property's type leaves the old value.
    /// </summary>
    public class TradeRobotPropertyGrid : ScrollViewer
    {
        /// <summary>
        /// _readers[i] belongs to _properties[i]; each branch of CreateEditor appends exactly one
        /// reader, which keeps the indexes aligned.
        /// </summary>
        TradeRobotProperty[] _properties = new TradeRobotProperty[0];
        List<Func<object, object>> _readers = new List<Func<object, object>>();

        public TradeRobotProperty[] TradeRobotProperties
        {
            get
            {
                // Each reader gets the current value, which it returns unchanged when the editor
                // cannot supply a new one.
                for (int i = 0; i < _properties.Length; i++)
                    _properties[i].Value = _readers[i](_properties[i].Value);
                return _properties;
            }
            set
            {
                // A null array becomes empty, so the getter and the loop below never see null.
                _properties = value ?? new TradeRobotProperty[0];
                // Readers of the earlier properties are dropped before CreateEditor adds the new
                // ones.
                _readers.Clear();

                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());

                foreach (var property in _properties)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    int row = grid.RowDefinitions.Count - 1;

                    // Falls back to Name when there is no display name.
                    var label = new TextBlock { Text = property.DisplayName ?? property.Name, Margin = new Thickness(2, 2, 8, 2), VerticalAlignment = VerticalAlignment.Center };
                    Grid.SetRow(label, row);
                    grid.Children.Add(label);

                    FrameworkElement editor = CreateEditor(property);
                    editor.Margin = new Thickness(2);
                    Grid.SetRow(editor, row);
                    Grid.SetColumn(editor, 1);
                    grid.Children.Add(editor);
                }

                // The whole grid is replaced, so editors from an earlier set are discarded.
                Content = grid;
            }
        }

        FrameworkElement CreateEditor(TradeRobotProperty property)
        {
            // A property with no type is edited as a string.
            var type = property.PropertyType ?? typeof(string);

            if (type == typeof(bool))
            {
                // A value that is not a bool sets IsChecked to null; the reader returns true only
                // when the box is checked.
                var checkBox = new CheckBox { IsChecked = property.Value as bool? };
                _readers.Add(old => checkBox.IsChecked == true);
                return checkBox;
            }

            if (type.IsEnum)
            {
                var comboBox = new ComboBox { ItemsSource = Enum.GetValues(type), SelectedItem = property.Value };
                // With nothing selected the reader keeps the old value.
                _readers.Add(old => comboBox.SelectedItem ?? old);
                return comboBox;
            }

            var converter = TypeDescriptor.GetConverter(type);
            var textBox = new TextBox { Text = property.Value == null ? string.Empty : converter.ConvertToInvariantString(property.Value) };
            // Text goes through the type's converter in invariant culture, so a double shows as
            // 1.5 whatever the UI culture, and a text like abc for an int makes the reader return
            // the old value.
            _readers.Add(old =>
            {
                try
                {
                    return converter.ConvertFromInvariantString(textBox.Text);
                }
                catch (Exception)
                {
                    return old;
                }
            });
            return textBox;
        }
    }
}
