// Stand-in for the Xceed AvalonDock docking library (not served by any registry): saving the docking
// manager's layout to an XML file and loading it back. The file holds the panels, panes and contents
// with their sizes, titles and ContentIds; a loaded content gets back the Content that the content of
// the same ContentId shows now, unless the LayoutSerializationCallback gives another or cancels it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    /// <summary>
    /// These arguments carry only the content and Cancel in this stub, unlike AvalonDock, whose
    /// arguments also give the Model (the LayoutContent being restored), so a handler here cannot
    /// see which ContentId it is asked about.
    /// </summary>
    public class LayoutSerializationCallbackEventArgs : CancelEventArgs
    {
        public LayoutSerializationCallbackEventArgs(object previousContent)
        {
            Content = previousContent;
        }

        public object Content { get; set; }
    }

    public class XmlLayoutSerializer
    {
        private static readonly GridLengthConverter GridLengthConverter_ = new GridLengthConverter();

        /// <summary>
        /// The content saved as active, while a file is being loaded.
        /// </summary>
        private readonly HashSet<LayoutContent> active_ = new HashSet<LayoutContent>();

        public XmlLayoutSerializer(DockingManager manager)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            Manager = manager;
        }

        public DockingManager Manager { get; private set; }

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        /// <summary>
        /// This stub offers saving and loading only by file path, unlike AvalonDock, whose
        /// serializer also takes an XmlWriter, TextWriter or Stream (and, for loading, an
        /// XmlReader, TextReader or Stream).
        /// </summary>
        public void Serialize(string filepath)
        {
            LayoutRoot layout = Manager.Layout;
            var root = new XElement("LayoutRoot");
            // Only the root panel is written in this stub, unlike AvalonDock, whose layout files
            // also hold the side anchor groups, floating windows and hidden anchorables, so those
            // are neither saved nor restored here.
            if (layout.RootPanel != null)
            {
                root.Add(write_element(layout.RootPanel, "RootPanel"));
            }
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(filepath);
        }

        public void Deserialize(string filepath)
        {
            XElement root = XDocument.Load(filepath).Root;
            if (root == null || root.Name.LocalName != "LayoutRoot")
            {
                throw new XmlException("not a layout file: " + filepath);
            }
            active_.Clear();
            var layout = new LayoutRoot();
            XElement panel = root.Element("RootPanel");
            layout.RootPanel = panel == null ? new LayoutPanel() : (LayoutPanel)read_element(panel, typeof(LayoutPanel));
            fixup(layout);
            Manager.Layout = layout;
        }

        private XElement write_element(ILayoutElement element, string name)
        {
            var node = new XElement(name ?? element.GetType().Name);

            var orientable = element as ILayoutOrientableGroup;
            if (orientable != null)
            {
                node.SetAttributeValue("Orientation", orientable.Orientation);
            }
            var positionable = element as ILayoutPositionableElement;
            if (positionable != null)
            {
                node.SetAttributeValue("DockWidth", GridLengthConverter_.ConvertToInvariantString(positionable.DockWidth));
                node.SetAttributeValue("DockHeight", GridLengthConverter_.ConvertToInvariantString(positionable.DockHeight));
            }
            var content = element as LayoutContent;
            if (content != null)
            {
                node.SetAttributeValue("Title", content.Title);
                node.SetAttributeValue("ContentId", content.ContentId);
                node.SetAttributeValue("IsSelected", content.IsSelected);
                node.SetAttributeValue("IsActive", content.IsActive);
                node.SetAttributeValue("CanClose", content.CanClose);
                var anchorable = content as LayoutAnchorable;
                if (anchorable != null)
                {
                    node.SetAttributeValue("IsVisible", anchorable.IsVisible);
                }
            }
            var container = element as ILayoutContainer;
            if (container != null)
            {
                foreach (ILayoutElement child in container.Children)
                {
                    node.Add(write_element(child, null));
                }
            }
            return node;
        }

        /// <summary>
        /// In this stub, read_element accepts only these six element names and throws an
        /// XmlException for any other, such as a LayoutAnchorablePaneGroup, which AvalonDock's
        /// serializer reads as part of a layout.
        /// </summary>
        private static readonly Dictionary<string, Type> ElementTypes_ = new Dictionary<string, Type>
        {
            { "LayoutPanel", typeof(LayoutPanel) },
            { "LayoutDocumentPaneGroup", typeof(LayoutDocumentPaneGroup) },
            { "LayoutAnchorablePane", typeof(LayoutAnchorablePane) },
            { "LayoutDocumentPane", typeof(LayoutDocumentPane) },
            { "LayoutAnchorable", typeof(LayoutAnchorable) },
            { "LayoutDocument", typeof(LayoutDocument) }
        };

        private ILayoutElement read_element(XElement node, Type type)
        {
            if (type == null && !ElementTypes_.TryGetValue(node.Name.LocalName, out type))
            {
                throw new XmlException("unknown layout element: " + node.Name.LocalName);
            }
            var element = (ILayoutElement)Activator.CreateInstance(type);

            string value;
            var orientable = element as ILayoutOrientableGroup;
            if (orientable != null && (value = (string)node.Attribute("Orientation")) != null)
            {
                orientable.Orientation = (Orientation)Enum.Parse(typeof(Orientation), value);
            }
            var positionable = element as ILayoutPositionableElement;
            if (positionable != null)
            {
                if ((value = (string)node.Attribute("DockWidth")) != null)
                {
                    positionable.DockWidth = (GridLength)GridLengthConverter_.ConvertFromInvariantString(value);
                }
                if ((value = (string)node.Attribute("DockHeight")) != null)
                {
                    positionable.DockHeight = (GridLength)GridLengthConverter_.ConvertFromInvariantString(value);
                }
            }
            var content = element as LayoutContent;
            if (content != null)
            {
                content.Title = (string)node.Attribute("Title");
                content.ContentId = (string)node.Attribute("ContentId");
                content.CanClose = (bool?)node.Attribute("CanClose") ?? content.CanClose;
                var anchorable = content as LayoutAnchorable;
                if (anchorable != null)
                {
                    anchorable.IsVisible = (bool?)node.Attribute("IsVisible") ?? true;
                }
                if ((bool?)node.Attribute("IsActive") == true)
                {
                    active_.Add(content);
                }
            }

            foreach (XElement childNode in node.Elements())
            {
                ILayoutElement child = read_element(childNode, null);
                add_child(element, child);
            }

            // Selection is set once the content sits in its pane, where selecting it deselects its
            // siblings.
            foreach (XElement childNode in node.Elements())
            {
                if ((bool?)childNode.Attribute("IsSelected") == true)
                {
                    var selected = ((ILayoutContainer)element).Children
                        .ElementAt(childNode.ElementsBeforeSelf().Count()) as LayoutContent;
                    selected.IsSelected = true;
                }
            }
            return element;
        }

        private static void add_child(ILayoutElement parent, ILayoutElement child)
        {
            if (parent is LayoutPanel && child is ILayoutPanelElement)
            {
                ((LayoutPanel)parent).Children.Add((ILayoutPanelElement)child);
            }
            else if (parent is LayoutDocumentPaneGroup && child is ILayoutDocumentPane)
            {
                ((LayoutDocumentPaneGroup)parent).Children.Add((ILayoutDocumentPane)child);
            }
            else if (parent is LayoutAnchorablePane && child is LayoutAnchorable)
            {
                ((LayoutAnchorablePane)parent).Children.Add((LayoutAnchorable)child);
            }
            else if (parent is LayoutDocumentPane && child is LayoutContent)
            {
                ((LayoutDocumentPane)parent).Children.Add((LayoutContent)child);
            }
            else
            {
                throw new XmlException(child.GetType().Name + " cannot be placed in " + parent.GetType().Name);
            }
        }

        /// <summary>
        /// Gives each loaded content the Content shown now under the same ContentId (or what the
        /// callback gives instead). A content that ends up with nothing to show is taken out: a
        /// document is closed, a tool pane hidden. The content saved as active is activated last.
        /// </summary>
        private void fixup(LayoutRoot layout)
        {
            List<LayoutContent> previous = Manager.Layout == null ? new List<LayoutContent>()
                : Manager.Layout.Descendents().OfType<LayoutContent>().ToList();
            LayoutContent active = null;

            foreach (LayoutContent model in layout.Descendents().OfType<LayoutContent>().ToList())
            {
                LayoutContent former = model.ContentId == null ? null
                    : previous.FirstOrDefault(p => p.ContentId == model.ContentId);
                object content = null;
                if (former != null)
                {
                    content = former.Content;
                    if (model.IconSource == null)
                    {
                        model.IconSource = former.IconSource;
                    }
                    // The content leaves the control that shows it now, to be shown by the new one.
                    former.Content = null;
                }

                var handler = LayoutSerializationCallback;
                if (handler != null)
                {
                    var args = new LayoutSerializationCallbackEventArgs(content);
                    handler(this, args);
                    if (args.Cancel)
                    {
                        model.Close();
                        continue;
                    }
                    content = args.Content;
                }

                if (content != null)
                {
                    model.Content = content;
                }
                else if (model is LayoutAnchorable)
                {
                    ((LayoutAnchorable)model).Hide();
                }
                else
                {
                    model.Close();
                    continue;
                }
                if (active_.Contains(model))
                {
                    active = model;
                }
            }
            if (active != null)
            {
                active.IsActive = true;
            }
        }
    }
}
