// Stand-in for the layout model of Xceed.Wpf.AvalonDock: the element tree (root, panels, panes, contents)
// that the docking manager holds and the XML layout serializer saves and loads.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public abstract class LayoutElement
    {
        public LayoutElement Parent { get; internal set; }

        public LayoutRoot Root
        {
            get
            {
                var element = this;
                while (element.Parent != null)
                    element = element.Parent;
                return element as LayoutRoot;
            }
        }

        internal virtual IEnumerable<LayoutElement> ChildElements => Enumerable.Empty<LayoutElement>();

        internal virtual bool TryAddChild(LayoutElement child) => false;

        internal virtual void RemoveChild(LayoutElement child)
        {
        }

        internal virtual void WriteXml(XElement element)
        {
        }

        internal virtual void ReadXml(XElement element)
        {
        }

        // A collection whose items get this element as their parent, leaving any parent they had.
        internal ObservableCollection<T> NewChildCollection<T>() where T : LayoutElement
        {
            var children = new ObservableCollection<T>();
            children.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (T item in e.OldItems)
                        if (item.Parent == this && !children.Contains(item))
                            item.Parent = null;
                if (e.NewItems != null)
                    foreach (T item in e.NewItems)
                    {
                        if (item.Parent != null && item.Parent != this)
                            item.Parent.RemoveChild(item);
                        item.Parent = this;
                    }
                Root?.OnChanged();
            };
            return children;
        }
    }

    public abstract class LayoutGroup<T> : LayoutElement where T : LayoutElement
    {
        protected LayoutGroup()
        {
            Children = NewChildCollection<T>();
        }

        public ObservableCollection<T> Children { get; }

        internal override IEnumerable<LayoutElement> ChildElements => Children;

        internal override bool TryAddChild(LayoutElement child)
        {
            if (!(child is T item))
                return false;
            Children.Add(item);
            return true;
        }

        internal override void RemoveChild(LayoutElement child)
        {
            if (child is T item)
                Children.Remove(item);
        }
    }

    public abstract class LayoutOrientableGroup : LayoutGroup<LayoutElement>
    {
        public Orientation Orientation { get; set; }

        internal override void WriteXml(XElement element) => element.SetAttributeValue("Orientation", Orientation);

        internal override void ReadXml(XElement element)
        {
            Orientation orientation;
            if (Enum.TryParse((string)element.Attribute("Orientation"), out orientation))
                Orientation = orientation;
        }
    }

    public class LayoutPanel : LayoutOrientableGroup
    {
    }

    public class LayoutAnchorablePaneGroup : LayoutOrientableGroup
    {
    }

    public class LayoutDocumentPaneGroup : LayoutOrientableGroup
    {
    }

    // A pane's Id lets a hidden anchorable name the pane it returns to.
    public abstract class LayoutPane<T> : LayoutGroup<T> where T : LayoutContent
    {
        internal string Id { get; set; }

        internal override void WriteXml(XElement element) => element.SetAttributeValue("Id", Id);

        internal override void ReadXml(XElement element) => Id = (string)element.Attribute("Id");
    }

    public class LayoutAnchorablePane : LayoutPane<LayoutAnchorable>
    {
    }

    public class LayoutDocumentPane : LayoutPane<LayoutContent>
    {
    }

    public class LayoutRoot : LayoutElement
    {
        private LayoutPanel _rootPanel;
        private LayoutContent _activeContent;

        public LayoutRoot()
        {
            Hidden = NewChildCollection<LayoutAnchorable>();
            RootPanel = new LayoutPanel();
            RootPanel.Children.Add(new LayoutDocumentPane());
        }

        /// <summary>
        /// In this stub a null RootPanel stays null, so ChildElements then holds only the Hidden
        /// anchorables; AvalonDock instead replaces a null root panel with a new LayoutPanel
        /// holding an empty LayoutDocumentPane.
        /// </summary>
        public LayoutPanel RootPanel
        {
            get { return _rootPanel; }
            set
            {
                if (_rootPanel != null)
                    _rootPanel.Parent = null;
                _rootPanel = value;
                if (_rootPanel != null)
                    _rootPanel.Parent = this;
            }
        }

        public ObservableCollection<LayoutAnchorable> Hidden { get; }

        public LayoutContent LastFocusedDocument { get; private set; }

        public LayoutContent ActiveContent
        {
            get { return _activeContent; }
            set
            {
                if (_activeContent == value)
                    return;
                if (_activeContent != null)
                    _activeContent.SetActive(false);
                _activeContent = value;
                if (_activeContent != null)
                {
                    _activeContent.SetActive(true);
                    if (_activeContent is LayoutDocument)
                        LastFocusedDocument = _activeContent;
                    OnChanged();
                }
            }
        }

        // Raised when a content is added, removed, retitled or made active anywhere in the tree.
        internal event EventHandler Changed;

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal override IEnumerable<LayoutElement> ChildElements =>
            (_rootPanel == null ? Enumerable.Empty<LayoutElement>() : new LayoutElement[] { _rootPanel }).Concat(Hidden);

        internal override void RemoveChild(LayoutElement child)
        {
            if (child == _rootPanel)
                RootPanel = null;
            else if (child is LayoutAnchorable anchorable)
                Hidden.Remove(anchorable);
        }

        // A closed content is no longer active nor the last focused document.
        internal void Forget(LayoutContent content)
        {
            if (_activeContent == content)
                ActiveContent = null;
            if (LastFocusedDocument == content)
                LastFocusedDocument = null;
        }
    }

    public static class Extensions
    {
        public static IEnumerable<LayoutElement> Descendents(this LayoutElement element)
        {
            foreach (var child in element.ChildElements.ToList())
            {
                yield return child;
                foreach (var descendent in child.Descendents())
                    yield return descendent;
            }
        }
    }
}
