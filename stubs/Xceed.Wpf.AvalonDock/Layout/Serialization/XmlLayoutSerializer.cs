// Stand-in for Xceed.Wpf.AvalonDock's XmlLayoutSerializer: saves the docking manager's layout as AvalonDock
// layout XML (LayoutRoot, RootPanel, panel/pane groups, panes, LayoutAnchorable/LayoutDocument, Hidden) and
// loads it back, asking LayoutSerializationCallback for the content of each document and pane.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object previousContent)
        {
            Model = model;
            Content = previousContent;
        }

        public LayoutContent Model { get; }

        public object Content { get; set; }
    }

    public class XmlLayoutSerializer
    {
        private static readonly Dictionary<string, Func<LayoutElement>> ElementTypes = new Dictionary<string, Func<LayoutElement>>
        {
            { "LayoutPanel", () => new LayoutPanel() },
            { "LayoutAnchorablePaneGroup", () => new LayoutAnchorablePaneGroup() },
            { "LayoutDocumentPaneGroup", () => new LayoutDocumentPaneGroup() },
            { "LayoutAnchorablePane", () => new LayoutAnchorablePane() },
            { "LayoutDocumentPane", () => new LayoutDocumentPane() },
            { "LayoutAnchorable", () => new LayoutAnchorable() },
            { "LayoutDocument", () => new LayoutDocument() },
        };

        private readonly DockingManager _manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            _manager = manager;
        }

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        public void Serialize(TextWriter writer)
        {
            var layout = _manager.Layout;
            // Hidden anchorables first: writing them gives their previous panes the ids the panes then write.
            var hidden = new XElement("Hidden", layout.Hidden.Select(a => Write(a, "LayoutAnchorable")));
            var rootPanel = layout.RootPanel == null ? null : Write(layout.RootPanel, "RootPanel");
            // AvalonDock's own layout file also holds the side groups and floating windows; this
            // one writes only RootPanel and Hidden.
            new XDocument(new XElement("LayoutRoot", rootPanel, hidden)).Save(writer);
        }

        public void Deserialize(TextReader reader)
        {
            var xml = XDocument.Load(reader).Root;
            var layout = new LayoutRoot();
            var rootPanel = xml.Element("RootPanel");
            layout.RootPanel = rootPanel == null ? new LayoutPanel() : (LayoutPanel)Read(rootPanel, new LayoutPanel());
            var hidden = xml.Element("Hidden");
            if (hidden != null)
                foreach (var element in hidden.Elements("LayoutAnchorable"))
                    layout.Hidden.Add((LayoutAnchorable)Read(element, new LayoutAnchorable()));

            var panes = layout.Descendents().OfType<LayoutAnchorablePane>().Where(p => p.Id != null).ToList();
            foreach (var anchorable in layout.Hidden)
            {
                var pane = panes.FirstOrDefault(p => p.Id == anchorable.PreviousContainerId);
                if (pane != null)
                    anchorable.SetPreviousContainer(pane);
            }

            FixupContents(layout);
            _manager.Layout = layout;
        }

        // Each content gets the content that had its ContentId in the current layout, unless the callback
        // gives another or cancels it; a cancelled content is closed. With no callback, a content that had
        // no match is hidden (anchorables) or closed (documents).
        private void FixupContents(LayoutRoot layout)
        {
            var previous = _manager.Layout.Descendents().OfType<LayoutContent>().ToList();
            foreach (var content in layout.Descendents().OfType<LayoutContent>().ToList())
            {
                var match = content.ContentId == null ? null
                    : previous.FirstOrDefault(p => p.ContentId == content.ContentId && p.GetType() == content.GetType());
                if (LayoutSerializationCallback != null)
                {
                    var args = new LayoutSerializationCallbackEventArgs(content, match?.Content);
                    LayoutSerializationCallback(this, args);
                    if (args.Cancel)
                        content.Close();
                    else if (args.Content != null)
                        content.Content = args.Content;
                }
                else if (match != null)
                    content.Content = match.Content;
                else if (content is LayoutAnchorable anchorable)
                    anchorable.Hide();
                else
                    content.Close();
            }
        }

        private static XElement Write(LayoutElement element, string name)
        {
            var xml = new XElement(name ?? element.GetType().Name);
            element.WriteXml(xml);
            foreach (var child in element.ChildElements)
                xml.Add(Write(child, null));
            return xml;
        }

        private static LayoutElement Read(XElement xml, LayoutElement element)
        {
            element.ReadXml(xml);
            foreach (var childXml in xml.Elements())
            {
                Func<LayoutElement> create;
                if (ElementTypes.TryGetValue(childXml.Name.LocalName, out create))
                    element.TryAddChild(Read(childXml, create()));
            }
            return element;
        }
    }
}
