// Stand-in for Xceed.Wpf.AvalonDock's LayoutDocumentControl, the visual host of a document: the stand-in
// manager puts each document's content in one, so the content can find its model.
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    public class LayoutDocumentControl : ContentControl
    {
        public LayoutContent Model { get; set; }
    }
}
