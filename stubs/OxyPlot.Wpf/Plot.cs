// Stand-in for the OxyPlot.Wpf package (its WPF controls are not served by the registry; the plot model
// comes from the real OxyPlot.Core package): the plot written in XAML, whose series are XAML elements
// bound to data (for example <oxy:LineSeries ItemsSource="{Binding Average_}"/>). The plot builds an
// OxyPlot.Core model from them and redraws when a series or its data changes.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace OxyPlot.Wpf
{
    [ContentProperty("Series")]
    public class Plot : PlotBase
    {
        private readonly PlotModel model_ = new PlotModel();
        private readonly ObservableCollection<Series> series_ = new ObservableCollection<Series>();

        public Plot()
        {
            ((IPlotModel)model_).AttachPlotView(this);
            series_.CollectionChanged += series_changed;
        }

        public ObservableCollection<Series> Series
        {
            get { return series_; }
        }

        public override PlotModel ActualModel
        {
            get { return model_; }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return series_.ToList().GetEnumerator(); }
        }

        /// <summary>
        /// The series are logical children of the plot, so their bindings see the plot's data
        /// context.
        /// </summary>
        private void series_changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Series series in e.OldItems)
                {
                    RemoveLogicalChild(series);
                    series.Owner = null;
                }
            }
            if (e.NewItems != null)
            {
                foreach (Series series in e.NewItems)
                {
                    series.Owner = this;
                    AddLogicalChild(series);
                }
            }
            lock (model_.SyncRoot)
            {
                model_.Series.Clear();
                foreach (Series series in series_)
                {
                    model_.Series.Add(series.InternalSeries);
                }
            }
            InvalidatePlot(true);
        }
    }

    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(Series),
                new PropertyMetadata(null, changed));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Series),
                new PropertyMetadata(null, changed));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        internal Plot Owner { get; set; }

        internal abstract OxyPlot.Series.Series InternalSeries { get; }

        protected abstract void synchronize();

        private static void changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (Series)d;
            series.synchronize();
            if (series.Owner != null)
            {
                series.Owner.InvalidatePlot(true);
            }
        }
    }

    public class LineSeries : Series
    {
        private readonly OxyPlot.Series.LineSeries series_ = new OxyPlot.Series.LineSeries();

        internal override OxyPlot.Series.Series InternalSeries
        {
            get { return series_; }
        }

        /// <summary>
        /// Items that are DataPoints are plotted as they are.
        /// </summary>
        protected override void synchronize()
        {
            series_.ItemsSource = ItemsSource;
            series_.Title = Title;
        }
    }
}
