// Stand-in for Xceed.Wpf.AvalonDock's DockingManager: holds the layout tree and gives the content of its active
// document or pane; it draws nothing.
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]

namespace Xceed.Wpf.AvalonDock
{
    public class DockingManager : Control
    {
        private LayoutRoot _layout = new LayoutRoot();

        public LayoutRoot Layout
        {
            get { return _layout; }
            set { _layout = value ?? new LayoutRoot(); }
        }

        public object ActiveContent => _layout.ActiveContent?.Content;
    }
}
