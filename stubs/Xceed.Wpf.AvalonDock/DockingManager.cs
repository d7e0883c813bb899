// Stand-in for the Xceed AvalonDock docking library (not served by any registry): the docking
// manager, a control that shows its layout model (see Controls/LayoutControls.cs) and takes its
// colours from the chosen theme.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Themes;

namespace Xceed.Wpf.AvalonDock
{
    [ContentProperty("Layout")]
    public class DockingManager : Control
    {
        public static readonly DependencyProperty LayoutProperty =
            DependencyProperty.Register("Layout", typeof(LayoutRoot), typeof(DockingManager),
                new FrameworkPropertyMetadata(null, (d, e) => ((DockingManager)d).layout_changed(
                    (LayoutRoot)e.OldValue, (LayoutRoot)e.NewValue)));

        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.Register("Theme", typeof(Theme), typeof(DockingManager),
                new FrameworkPropertyMetadata(null, (d, e) => ((DockingManager)d).theme_changed((Theme)e.NewValue)));

        private UIElement root_;

        public DockingManager()
        {
            Layout = new LayoutRoot();
        }

        public LayoutRoot Layout
        {
            get { return (LayoutRoot)GetValue(LayoutProperty); }
            set { SetValue(LayoutProperty, value); }
        }

        public Theme Theme
        {
            get { return (Theme)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }

        private void layout_changed(LayoutRoot oldLayout, LayoutRoot newLayout)
        {
            if (oldLayout != null)
            {
                oldLayout.PropertyChanged -= root_changed;
            }
            if (newLayout != null)
            {
                newLayout.PropertyChanged += root_changed;
            }
            build();
        }

        private void root_changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RootPanel")
            {
                build();
            }
        }

        private void build()
        {
            if (root_ != null)
            {
                LayoutControls.Release(root_);
                RemoveVisualChild(root_);
                RemoveLogicalChild(root_);
                root_ = null;
            }
            LayoutRoot layout = Layout;
            if (layout != null && layout.RootPanel != null)
            {
                root_ = LayoutControls.Create(layout.RootPanel);
                AddLogicalChild(root_);
                AddVisualChild(root_);
            }
            InvalidateMeasure();
        }

        private void theme_changed(Theme theme)
        {
            if (theme == null)
            {
                ClearValue(BackgroundProperty);
                ClearValue(ForegroundProperty);
                return;
            }
            Background = new SolidColorBrush(theme.BackgroundColor);
            Foreground = new SolidColorBrush(theme.ForegroundColor);
        }

        protected override int VisualChildrenCount
        {
            get { return root_ == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (root_ == null || index != 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return root_;
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                return (root_ == null ? new object[0] : new object[] { root_ }).GetEnumerator();
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (root_ == null)
            {
                return new Size();
            }
            root_.Measure(constraint);
            return root_.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (root_ != null)
            {
                root_.Arrange(new Rect(arrangeBounds));
            }
            return arrangeBounds;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (Background != null)
            {
                drawingContext.DrawRectangle(Background, null, new Rect(RenderSize));
            }
        }
    }
}
