// Stand-in for Xceed.Wpf.AvalonDock's DockingManager: holds the layout tree and shows its visible documents
// and anchorable panes as the tabs of a tab control, each headed by its Title; the selected tab's content is
// the active content; a tab selects itself when a drag passes over its header, so a drop can reach a hidden
// tab's content. It does not dock, drag, float or auto-hide.
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]

namespace Xceed.Wpf.AvalonDock
{
    public class DockingManager : TabControl
    {
        private LayoutRoot _layout;
        private bool _showing;

        public DockingManager()
        {
            Layout = new LayoutRoot();
        }

        public LayoutRoot Layout
        {
            get { return _layout; }
            set
            {
                if (_layout != null)
                    _layout.Changed -= Layout_Changed;
                _layout = value ?? new LayoutRoot();
                _layout.Changed += Layout_Changed;
                ShowLayout();
            }
        }

        public object ActiveContent => _layout.ActiveContent?.Content;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!_showing)
                _layout.ActiveContent = (SelectedItem as TabItem)?.Tag as LayoutContent;
        }

        private void Layout_Changed(object sender, EventArgs e) => ShowLayout();

        // One tab per visible content, in layout order; a document sits in a LayoutDocumentControl that
        // carries its model. Tabs of contents that left are emptied, so their contents can be shown again.
        private void ShowLayout()
        {
            _showing = true;
            var contents = _layout.Descendents().OfType<LayoutContent>().Where(c => !(c.Parent is LayoutRoot)).ToList();
            foreach (var tab in Items.Cast<TabItem>().Where(t => !contents.Contains(t.Tag)).ToList())
            {
                var host = tab.Content as LayoutDocumentControl;
                if (host != null)
                    host.Content = null;
                tab.Content = null;
                Items.Remove(tab);
            }
            for (var i = 0; i < contents.Count; i++)
            {
                var tab = Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == contents[i]);
                if (tab == null)
                {
                    tab = new TabItem { Tag = contents[i], AllowDrop = true };
                    tab.DragEnter += (sender, e) => SelectedItem = sender;
                    tab.Content = contents[i] is LayoutDocument
                        ? new LayoutDocumentControl { Model = contents[i], Content = contents[i].Content }
                        : contents[i].Content;
                    Items.Insert(i, tab);
                }
                tab.Header = contents[i].Title;
            }
            SelectedItem = Items.Cast<TabItem>().FirstOrDefault(t => t.Tag == _layout.ActiveContent) ?? SelectedItem ?? Items.Cast<TabItem>().FirstOrDefault();
            _showing = false;
            _layout.ActiveContent = (SelectedItem as TabItem)?.Tag as LayoutContent;
        }
    }
}
