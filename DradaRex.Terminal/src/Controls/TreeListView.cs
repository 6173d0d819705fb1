/*
 * Shows each tree row as a grid row: every item container gets one shared template, a Border named
 * "row" that holds a GridViewRowPresenter bound to the item and laid out by the Columns
 * collection. While the item is selected, a trigger paints that border with the system highlight
 * brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace DradaRex.Terminal.Controls
{
    /// <summary>
    /// A tree whose rows show their item in the cells of Columns, as a ListView's GridView does;
    /// the selected row is highlighted.
    /// </summary>
    public class TreeListView : TreeView
    {
        readonly GridViewColumnCollection _columns = new GridViewColumnCollection();
        readonly ControlTemplate _rowTemplate = new ControlTemplate(typeof(TreeViewItem));

        public TreeListView()
        {
            var cells = new FrameworkElementFactory(typeof(GridViewRowPresenter));
            cells.SetValue(GridViewRowPresenter.ColumnsProperty, _columns);
            // An empty Binding binds to the row's data context, so each cell presenter gets the
            // row's item as its content.
            cells.SetBinding(GridViewRowPresenter.ContentProperty, new Binding());
            var row = new FrameworkElementFactory(typeof(Border), "row");
            // A transparent background, unlike none at all, takes part in hit testing, so clicks
            // on empty parts of a row still reach it.
            row.SetValue(Border.BackgroundProperty, Brushes.Transparent);
            row.AppendChild(cells);
            _rowTemplate.VisualTree = row;

            var selected = new System.Windows.Trigger { Property = TreeViewItem.IsSelectedProperty, Value = true };
            // The setter names its target "row", so it changes the Border made above and not the
            // TreeViewItem itself.
            selected.Setters.Add(new Setter(Border.BackgroundProperty, SystemColors.HighlightBrush, "row"));
            _rowTemplate.Triggers.Add(selected);
        }

        public GridViewColumnCollection Columns { get { return _columns; } }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // The base call runs first, and the shared template then replaces the item's own.
            base.PrepareContainerForItemOverride(element, item);
            ((TreeViewItem)element).Template = _rowTemplate;
        }
    }
}
