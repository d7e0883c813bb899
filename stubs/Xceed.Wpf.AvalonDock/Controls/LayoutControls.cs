// Stand-in for the Xceed AvalonDock docking library (not served by any registry): the controls that
// show the layout model. A panel is a grid of its children with splitters between them, a pane a tab
// control with one tab per content. Panes do not float or auto-hide.
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Converters;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    /// <summary>
    /// Lays out the children of a LayoutPanel or LayoutDocumentPaneGroup side by side (Horizontal) or
    /// one above the other (Vertical), each with its DockWidth or DockHeight; moving a splitter
    /// writes the new sizes back into the model.
    /// </summary>
    public class LayoutPanelControl : Grid
    {
        private readonly ILayoutOrientableGroup model_;

        public LayoutPanelControl(ILayoutOrientableGroup model)
        {
            model_ = model;
            ((LayoutGroupBase)model).ChildrenCollection.CollectionChanged += children_changed;
            model.PropertyChanged += model_changed;
            build();
        }

        private void children_changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            build();
        }

        private void model_changed(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Orientation")
            {
                build();
            }
        }

        /// <summary>
        /// Stops following the model and lets go of the contents shown below this panel.
        /// </summary>
        internal void Detach()
        {
            ((LayoutGroupBase)model_).ChildrenCollection.CollectionChanged -= children_changed;
            model_.PropertyChanged -= model_changed;
            release_children();
        }

        private void release_children()
        {
            foreach (UIElement child in Children.OfType<UIElement>().ToList())
            {
                LayoutControls.Release(child);
            }
        }

        private void build()
        {
            release_children();
            Children.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();

            bool horizontal = model_.Orientation == Orientation.Horizontal;
            int index = 0;
            foreach (ILayoutElement child in model_.Children)
            {
                if (index > 0)
                {
                    var splitter = new GridSplitter
                    {
                        ResizeBehavior = GridResizeBehavior.PreviousAndNext,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        Background = Brushes.Transparent
                    };
                    if (horizontal)
                    {
                        splitter.Width = 4;
                        splitter.ResizeDirection = GridResizeDirection.Columns;
                    }
                    else
                    {
                        splitter.Height = 4;
                        splitter.ResizeDirection = GridResizeDirection.Rows;
                    }
                    add(splitter, horizontal, null);
                    index++;
                }
                UIElement element = LayoutControls.Create(child);
                if (element != null)
                {
                    add(element, horizontal, child as ILayoutPositionableElement);
                    index++;
                }
            }
        }

        private void add(UIElement element, bool horizontal, ILayoutPositionableElement size)
        {
            if (horizontal)
            {
                var definition = new ColumnDefinition { Width = GridLength.Auto };
                if (size != null)
                {
                    definition.SetBinding(ColumnDefinition.WidthProperty,
                        new Binding("DockWidth") { Source = size, Mode = BindingMode.TwoWay });
                }
                ColumnDefinitions.Add(definition);
                SetColumn(element, ColumnDefinitions.Count - 1);
            }
            else
            {
                var definition = new RowDefinition { Height = GridLength.Auto };
                if (size != null)
                {
                    definition.SetBinding(RowDefinition.HeightProperty,
                        new Binding("DockHeight") { Source = size, Mode = BindingMode.TwoWay });
                }
                RowDefinitions.Add(definition);
                SetRow(element, RowDefinitions.Count - 1);
            }
            Children.Add(element);
        }
    }

    /// <summary>
    /// A pane: one tab per content, the selected content shown below the tabs. Selection follows
    /// the model's IsSelected both ways.
    /// </summary>
    public abstract class LayoutPaneControl : TabControl
    {
        protected LayoutPaneControl(ILayoutPane model)
        {
            ItemsSource = (System.Collections.IEnumerable)((LayoutGroupBase)model).ChildrenCollection;

            var header = new FrameworkElementFactory(typeof(LayoutContentTabHeader));
            ItemTemplate = new DataTemplate { VisualTree = header };

            // The content keeps the data context of the docking manager, as it would have in the
            // XAML it was written in, rather than the layout model the tab is built from.
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty,
                new Binding("Content.Content") { RelativeSource = RelativeSource.TemplatedParent });
            presenter.SetBinding(FrameworkElement.DataContextProperty,
                new Binding("DataContext")
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DockingManager), 1)
                });
            ContentTemplate = new DataTemplate { VisualTree = presenter };

            var itemStyle = new Style(typeof(TabItem));
            itemStyle.Setters.Add(new Setter(TabItem.IsSelectedProperty,
                new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            itemStyle.Setters.Add(new Setter(UIElement.IsEnabledProperty, new Binding("IsEnabled")));
            if (model is LayoutAnchorablePane)
            {
                itemStyle.Setters.Add(new Setter(UIElement.VisibilityProperty,
                    new Binding("IsVisible") { Converter = new BoolToVisibilityConverter() }));
            }
            ItemContainerStyle = itemStyle;
        }
    }

    public class LayoutAnchorablePaneControl : LayoutPaneControl
    {
        public LayoutAnchorablePaneControl(LayoutAnchorablePane model)
            : base(model)
        {
            TabStripPlacement = Dock.Bottom;
        }
    }

    public class LayoutDocumentPaneControl : LayoutPaneControl
    {
        public LayoutDocumentPaneControl(LayoutDocumentPane model)
            : base(model)
        {
        }
    }

    /// <summary>
    /// The header of one tab: the content's icon, its title, and a close button when the content
    /// can be closed (a document) or hidden (a tool pane).
    /// </summary>
    public class LayoutContentTabHeader : StackPanel
    {
        private readonly Image icon_ = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) };
        private readonly TextBlock title_ = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        private readonly Button close_ = new Button
        {
            Content = "\u00D7",
            Padding = new Thickness(2, 0, 2, 0),
            Margin = new Thickness(6, 0, 0, 0),
            BorderThickness = new Thickness(0),
            Background = Brushes.Transparent,
            VerticalAlignment = VerticalAlignment.Center
        };
        private LayoutContent model_;

        public LayoutContentTabHeader()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(icon_);
            Children.Add(title_);
            Children.Add(close_);
            title_.SetBinding(TextBlock.TextProperty, new Binding("Title"));
            icon_.SetBinding(Image.SourceProperty, new Binding("IconSource"));
            close_.Click += (s, e) =>
            {
                if (model_ != null)
                {
                    model_.Dismiss();
                }
            };
            DataContextChanged += (s, e) => attach(e.NewValue as LayoutContent);
            Loaded += (s, e) => attach(DataContext as LayoutContent);
            Unloaded += (s, e) => attach(null);
        }

        private void attach(LayoutContent model)
        {
            if (model_ != null)
            {
                model_.PropertyChanged -= model_changed;
            }
            model_ = model;
            if (model_ != null)
            {
                model_.PropertyChanged += model_changed;
            }
            refresh();
        }

        private void model_changed(object sender, PropertyChangedEventArgs e)
        {
            refresh();
        }

        private void refresh()
        {
            close_.Visibility = model_ != null && model_.CanDismiss ? Visibility.Visible : Visibility.Collapsed;
            icon_.Visibility = model_ != null && model_.IconSource != null ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    internal static class LayoutControls
    {
        public static UIElement Create(ILayoutElement element)
        {
            if (element is ILayoutOrientableGroup)
            {
                return new LayoutPanelControl((ILayoutOrientableGroup)element);
            }
            if (element is LayoutAnchorablePane)
            {
                return new LayoutAnchorablePaneControl((LayoutAnchorablePane)element);
            }
            if (element is LayoutDocumentPane)
            {
                return new LayoutDocumentPaneControl((LayoutDocumentPane)element);
            }
            return null;
        }

        /// <summary>
        /// Lets go of every content shown below the given element and of the model, so that the
        /// contents can be shown again in controls built anew.
        /// </summary>
        public static void Release(DependencyObject element)
        {
            if (element == null)
            {
                return;
            }
            var pane = element as LayoutPaneControl;
            if (pane != null)
            {
                pane.ItemsSource = null;
                return;
            }
            var panel = element as LayoutPanelControl;
            if (panel != null)
            {
                panel.Detach();
            }
        }
    }
}
