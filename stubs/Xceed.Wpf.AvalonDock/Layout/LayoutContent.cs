// Stand-in for Xceed.Wpf.AvalonDock's layout contents: documents and anchorable panes with their title,
// content id and content; anchorables hide to the root's Hidden list and show again in the pane they left.
using System;
using System.Linq;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public abstract class LayoutContent : LayoutElement
    {
        private bool _isActive;
        private string _title;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                Root?.OnChanged();
            }
        }

        public string ContentId { get; set; }

        public object Content { get; set; }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                var root = Root;
                if (root == null)
                    _isActive = value;
                else if (value)
                    root.ActiveContent = this;
                else if (root.ActiveContent == this)
                    root.ActiveContent = null;
            }
        }

        public event EventHandler Closed;

        /// <summary>
        /// AvalonDock first raises a cancelable Closing event for a document, so a handler can keep
        /// it open, while this stub has no such event and always closes.
        /// </summary>
        public void Close()
        {
            Root?.Forget(this);
            Parent?.RemoveChild(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }

        internal void SetActive(bool value) => _isActive = value;

        internal override void WriteXml(XElement element)
        {
            element.SetAttributeValue("Title", Title);
            element.SetAttributeValue("ContentId", ContentId);
        }

        internal override void ReadXml(XElement element)
        {
            Title = (string)element.Attribute("Title");
            ContentId = (string)element.Attribute("ContentId");
        }
    }

    public class LayoutDocument : LayoutContent
    {
    }

    public class LayoutAnchorable : LayoutContent
    {
        private LayoutAnchorablePane _previousContainer;
        private int _previousIndex;

        internal string PreviousContainerId { get; private set; }

        public bool IsHidden => Parent is LayoutRoot;

        public bool IsVisible => Parent != null && !(Parent is LayoutRoot);

        /// <summary>
        /// AvalonDock first raises a cancelable Hiding event, so a handler can keep the anchorable
        /// in place, while this stub has no such event and hides at once.
        /// </summary>
        public void Hide()
        {
            var root = Root;
            if (!IsVisible || root == null)
                return;
            _previousContainer = Parent as LayoutAnchorablePane;
            _previousIndex = _previousContainer?.Children.IndexOf(this) ?? 0;
            root.Forget(this);
            Parent.RemoveChild(this);
            root.Hidden.Add(this);
        }

        public void Show()
        {
            if (!IsHidden)
                return;
            var root = (LayoutRoot)Parent;
            var pane = _previousContainer;
            if (pane == null || pane.Root != root)
                pane = root.Descendents().OfType<LayoutAnchorablePane>().FirstOrDefault();
            if (pane == null)
            {
                pane = new LayoutAnchorablePane();
                root.RootPanel.Children.Add(pane);
            }
            root.Hidden.Remove(this);
            pane.Children.Insert(Math.Min(_previousIndex, pane.Children.Count), this);
        }

        // Links a hidden anchorable read from XML to the pane whose Id it names.
        internal void SetPreviousContainer(LayoutAnchorablePane pane) => _previousContainer = pane;

        internal override void WriteXml(XElement element)
        {
            base.WriteXml(element);
            if (IsHidden && _previousContainer != null)
            {
                if (_previousContainer.Id == null)
                    _previousContainer.Id = Guid.NewGuid().ToString("N");
                element.SetAttributeValue("PreviousContainerId", _previousContainer.Id);
                element.SetAttributeValue("PreviousContainerIndex", _previousIndex);
            }
        }

        internal override void ReadXml(XElement element)
        {
            base.ReadXml(element);
            PreviousContainerId = (string)element.Attribute("PreviousContainerId");
            _previousIndex = (int?)element.Attribute("PreviousContainerIndex") ?? int.MaxValue;
        }
    }
}
