// Stand-in for Xceed.Wpf.Toolkit's ColorPicker (the version whose SelectedColor is a Color, not a Color?):
// holds the selected colour, shown as a text box bound both ways to it (a colour text such as #FF0080FF).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public ColorPicker()
        {
            Template = TextBoxTemplate.BoundTo(SelectedColorProperty);
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
    }
}
