// Stand-in for Xceed.Wpf.Toolkit's UpDownBase<T>, the base of its up/down input controls: a Value that is
// coerced by the control and raises the routed ValueChanged event, shown as a text box bound both ways to it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public abstract class UpDownBase<T> : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(T), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, OnCoerceValue));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));

        protected UpDownBase()
        {
            Template = TextBoxTemplate.BoundTo(ValueProperty);
        }

        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        protected virtual T OnCoerceValue(T value) => value;

        private static object OnCoerceValue(DependencyObject d, object value) => ((UpDownBase<T>)d).OnCoerceValue((T)value);

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UpDownBase<T>)d).RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }

    /// <summary>The look of the editors: a text box bound both ways to the control's value.</summary>
    internal static class TextBoxTemplate
    {
        public static ControlTemplate BoundTo(DependencyProperty property)
        {
            var textBox = new FrameworkElementFactory(typeof(TextBox));
            textBox.SetBinding(TextBox.TextProperty, new Binding { Path = new PropertyPath(property), RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            return new ControlTemplate { VisualTree = textBox };
        }
    }
}
