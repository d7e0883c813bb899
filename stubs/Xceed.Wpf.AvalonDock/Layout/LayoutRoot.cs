// Stand-in for the Xceed AvalonDock docking library (not served by any registry): the root of the
// layout model, holding the main panel and the floating windows.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty("RootPanel")]
    public class LayoutRoot : LayoutElement, ILayoutContainer
    {
        private LayoutPanel rootPanel_;
        private readonly LayoutChildren<LayoutFloatingWindow> floatingWindows_;
        private LayoutContent activeContent_;

        public LayoutRoot()
        {
            floatingWindows_ = new LayoutChildren<LayoutFloatingWindow>(this);
            RootPanel = new LayoutPanel();
        }

        public LayoutPanel RootPanel
        {
            get { return rootPanel_; }
            set
            {
                if (rootPanel_ == value)
                {
                    return;
                }
                if (rootPanel_ != null && rootPanel_.Parent == this)
                {
                    rootPanel_.Parent = null;
                }
                rootPanel_ = value;
                if (rootPanel_ != null)
                {
                    if (rootPanel_.Parent != null)
                    {
                        rootPanel_.Parent.RemoveChild(rootPanel_);
                    }
                    rootPanel_.Parent = this;
                }
                RaisePropertyChanged("RootPanel");
            }
        }

        public ObservableCollection<LayoutFloatingWindow> FloatingWindows
        {
            get { return floatingWindows_; }
        }

        /// <summary>
        /// The one content that is active in the whole layout; making another active clears the
        /// former one.
        /// </summary>
        public LayoutContent ActiveContent
        {
            get { return activeContent_; }
            set
            {
                if (activeContent_ == value)
                {
                    return;
                }
                LayoutContent former = activeContent_;
                activeContent_ = value;
                if (former != null)
                {
                    former.IsActive = false;
                }
                if (value != null)
                {
                    value.IsActive = true;
                }
                RaisePropertyChanged("ActiveContent");
            }
        }

        /// <summary>
        /// AvalonDock also yields the four side anchor groups and the hidden anchorables here, but
        /// this stub yields only the root panel and the floating windows.
        /// </summary>
        public IEnumerable<ILayoutElement> Children
        {
            get
            {
                if (rootPanel_ != null)
                {
                    yield return rootPanel_;
                }
                foreach (LayoutFloatingWindow window in floatingWindows_)
                {
                    yield return window;
                }
            }
        }

        public void RemoveChild(ILayoutElement element)
        {
            if (element == rootPanel_)
            {
                RootPanel = null;
            }
            else
            {
                floatingWindows_.Remove(element as LayoutFloatingWindow);
            }
        }
    }
}
