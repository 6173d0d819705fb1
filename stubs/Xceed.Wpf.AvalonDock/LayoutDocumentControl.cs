// Stand-in for Xceed.Wpf.AvalonDock's LayoutDocumentControl, the visual host of a document; the stand-in
// manager creates none, so it only carries its model.
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    public class LayoutDocumentControl : Control
    {
        public LayoutContent Model { get; set; }
    }
}
