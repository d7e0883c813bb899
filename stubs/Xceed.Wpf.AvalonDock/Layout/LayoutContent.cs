// Stand-in for the Xceed AvalonDock docking library (not served by any registry): the contents of the
// layout (documents and tool panes), each one tab in its pane.
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>
    /// Holds the documents and tool panes of the layout, each shown as one tab in its pane, and
    /// keeps their flags in step: selecting a content deselects its siblings, activating one
    /// selects it and makes it the root's ActiveContent, and hiding a selected tool pane passes the
    /// selection to its first visible sibling.
    /// </summary>
    [ContentProperty("Content")]
    public abstract class LayoutContent : LayoutElement
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(LayoutContent),
                new PropertyMetadata(null, (d, e) => ((LayoutContent)d).RaisePropertyChanged("Title")));

        private object content_;
        private string contentId_;
        private bool isSelected_;
        private bool isActive_;
        private ImageSource iconSource_;
        private bool canClose_ = true;
        private bool isEnabled_ = true;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public object Content
        {
            get { return content_; }
            set
            {
                if (content_ != value)
                {
                    content_ = value;
                    RaisePropertyChanged("Content");
                }
            }
        }

        /// <summary>
        /// The name under which the serializer saves this content and finds it again on loading.
        /// </summary>
        public string ContentId
        {
            get { return contentId_; }
            set
            {
                if (contentId_ != value)
                {
                    contentId_ = value;
                    RaisePropertyChanged("ContentId");
                }
            }
        }

        /// <summary>
        /// The tab shown in its pane; selecting one deselects its siblings.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected_; }
            set
            {
                if (isSelected_ == value)
                {
                    return;
                }
                isSelected_ = value;
                if (value && Parent != null)
                {
                    foreach (LayoutContent sibling in Parent.Children.OfType<LayoutContent>())
                    {
                        if (sibling != this)
                        {
                            sibling.IsSelected = false;
                        }
                    }
                }
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// The one content of the layout that has the focus; activating a content also selects it.
        /// </summary>
        public bool IsActive
        {
            get { return isActive_; }
            set
            {
                if (isActive_ == value)
                {
                    return;
                }
                isActive_ = value;
                if (value)
                {
                    IsSelected = true;
                }
                LayoutRoot root = Root;
                if (root != null)
                {
                    if (value)
                    {
                        root.ActiveContent = this;
                    }
                    else if (root.ActiveContent == this)
                    {
                        root.ActiveContent = null;
                    }
                }
                RaisePropertyChanged("IsActive");
            }
        }

        public ImageSource IconSource
        {
            get { return iconSource_; }
            set
            {
                if (iconSource_ != value)
                {
                    iconSource_ = value;
                    RaisePropertyChanged("IconSource");
                }
            }
        }

        public bool CanClose
        {
            get { return canClose_; }
            set
            {
                if (canClose_ != value)
                {
                    canClose_ = value;
                    RaisePropertyChanged("CanClose");
                    RaisePropertyChanged("CanDismiss");
                }
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled_; }
            set
            {
                if (isEnabled_ != value)
                {
                    isEnabled_ = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Takes the content out of the layout.
        /// </summary>
        public void Close()
        {
            if (IsActive)
            {
                IsActive = false;
            }
            if (Parent != null)
            {
                Parent.RemoveChild(this);
            }
        }

        /// <summary>
        /// Whether the tab offers its close button, and what the button does: a document closes, a
        /// tool pane hides.
        /// </summary>
        internal virtual bool CanDismiss
        {
            get { return CanClose; }
        }

        internal virtual void Dismiss()
        {
            Close();
        }
    }

    public class LayoutDocument : LayoutContent
    {
    }

    public class LayoutAnchorable : LayoutContent
    {
        private bool isVisible_ = true;

        public LayoutAnchorable()
        {
            CanClose = false;
        }

        /// <summary>
        /// A hidden tool pane stays in its pane without a tab until it is shown again.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible_; }
            set
            {
                if (isVisible_ == value)
                {
                    return;
                }
                isVisible_ = value;
                if (!value)
                {
                    IsActive = false;
                    if (IsSelected)
                    {
                        IsSelected = false;
                        LayoutAnchorable next = Parent == null ? null
                            : Parent.Children.OfType<LayoutAnchorable>().FirstOrDefault(a => a.IsVisible);
                        if (next != null)
                        {
                            next.IsSelected = true;
                        }
                    }
                }
                RaisePropertyChanged("IsVisible");
            }
        }

        public void Hide()
        {
            // Unlike AvalonDock, whose Hide moves the anchorable out of its pane into the root's
            // hidden list, this stub only clears IsVisible, so the anchorable stays a child of its
            // pane.
            IsVisible = false;
        }

        internal override bool CanDismiss
        {
            get { return true; }
        }

        internal override void Dismiss()
        {
            if (CanClose)
            {
                Close();
            }
            else
            {
                Hide();
            }
        }
    }
}
