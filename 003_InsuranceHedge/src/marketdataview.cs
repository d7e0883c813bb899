/*
 * A WPF user control for browsing market data. It lists index and yield-curve names from a
 * MarketDataViewModel. Picking a name loads that name's history into a second list, and the chosen
 * history row is recorded on MarketData_. Picking in either name list clears both detail lists and
 * the previously loaded series, so only one series is held at a time. OK is enabled only while a
 * detail row is selected. OK and Cancel set DialogResult on Parent cast to Window, so the control
 * must be a Window's direct content when those buttons are used.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using DatabaseLayer;
using InsuranceHedge;

namespace InsuranceHedge
{    
    /// <summary>
    /// MarketDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MarketDataView : UserControl
    {
        public MarketDataViewModel MarketDataViewModel_ { get; set; }
        public MarketDataViewModel.MarketData MarketData_;
        public static double Height_ = 400;
        public static double Width_ = 600;
        public double SelectedIndexData_;
        public String SelectedIndexName_;

        public MarketDataView()
        {
            InitializeComponent();
            // The view model must exist before the date picker and the name lists are filled from
            // it.
            MarketDataViewModel_ = new MarketDataViewModel();
            lastDatePicker_.SelectedDate = MarketDataViewModel_.lastDate();
            index_curve_list_load();
            
        }

        /// <summary>
        /// OK is disabled whatever tf is. Only selecting a detail row enables it again. Hidden,
        /// unlike Collapsed, keeps the buttons' layout space.
        /// </summary>
        public void set_enable(bool tf)
        {
            OKBtn_.IsEnabled = false;
            if (tf)
            {
                CancelBtn_.Visibility = Visibility.Visible;
                OKBtn_.Visibility = Visibility.Visible;
            }
            else
            {
                CancelBtn_.Visibility = Visibility.Hidden;
                OKBtn_.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Rate has the same value as Index, so it takes the first branch. All, or any other value,
        /// shows both tabs and focuses the index tab.
        /// </summary>
        public void enable(MarketDataViewModel.Type type)
        {
            if (type == MarketDataViewModel.Type.Index)
            {
                indexTab_.Focus();
                indexTab_.Visibility = Visibility.Visible;
                curveTab_.Visibility = Visibility.Hidden;
            }
            else if (type == MarketDataViewModel.Type.Curve)
            {
                curveTab_.Focus();
                indexTab_.Visibility = Visibility.Hidden;
                curveTab_.Visibility = Visibility.Visible;
            }
            else
            {
                indexTab_.Focus();
                indexTab_.Visibility = Visibility.Visible;
                curveTab_.Visibility = Visibility.Visible;
            }
        }
        public void index_curve_list_load()
        {
            // The load methods clear and refill the same List instances, and a List raises no
            // change notifications. Setting ItemsSource to null first makes the ListView pick up
            // the refilled contents when the same instance is assigned again.
            indexListView_.ItemsSource = null;
            int res1 = MarketDataViewModel_.index_list_load();
            indexListView_.ItemsSource = MarketDataViewModel_.IndexList_;

            curveListView_.ItemsSource = null;
            int res2 = MarketDataViewModel_.curve_list_load();
            curveListView_.ItemsSource = MarketDataViewModel_.YieldCurveList_;

            // For example, 3 index names and 2 curve names give "5 name loaded". With both tables
            // empty it shows 0.
            statusLabel_.Content = (res1 + res2) + " name loaded";
        }

        private void indexListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            indexListDataView_.ItemsSource = null;
            curveListDataView_.ItemsSource = null;
            // The previous series may be a curve or an index, so clearing through the base type
            // frees either kind. If the new selection is null, MarketData_ still refers to that
            // cleared object.
            if (MarketData_ != null)
            {
                MarketData_.clear();
            }
            
            MarketDataViewModel.IndexData indexData = this.indexListView_.SelectedItem as MarketDataViewModel.IndexData;
            if (indexData != null)
            {
                // The history is read from the database again on each selection, on the UI thread.
                indexData.load_db();
                indexListDataView_.ItemsSource = indexData.DataList_;
                MarketData_ = indexData;
            }
        }

        private void indexListDataView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MarketDataViewModel.IndexData.ThisData date = this.indexListDataView_.SelectedItem as MarketDataViewModel.IndexData.ThisData;
            // Deselecting leaves the last SelectedData_ in place, but OK is then disabled.
            // SelectedIndexName_ is set only for index rows, never for curves.
            if (date != null)
            {
                SelectedIndexName_ = MarketData_.Name_;
                MarketData_.SelectedData_ = date;
            }

            if (indexListDataView_.SelectedIndex == -1)
            {
                OKBtn_.IsEnabled = false;
            }
            else
            {
                OKBtn_.IsEnabled = true;
            }
        }

        private void curveListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            curveListDataView_.ItemsSource = null;
            indexListDataView_.ItemsSource = null;
            if (MarketData_ != null)
            {
                MarketData_.clear();
            }
            
            MarketDataViewModel.CurveData curveData = this.curveListView_.SelectedItem as MarketDataViewModel.CurveData;
            if (curveData != null)
            {
                curveData.load_db();
                // The columns must be built before ItemsSource is set, so the rows bind to the
                // current curve's tenors.
                curveListDataView_dynamic_columns(curveData);
                curveListDataView_.ItemsSource = curveData.DataList_;
                MarketData_ = curveData;
            }
        }

        private void curveListDataView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MarketDataViewModel.CurveData.ThisData date = this.curveListDataView_.SelectedItem as MarketDataViewModel.CurveData.ThisData;
            if (date != null)
            {
                MarketData_.SelectedData_ = date;
            }

            if (curveListDataView_.SelectedIndex == -1)
            {
                OKBtn_.IsEnabled = false;
            }
            else
            {
                OKBtn_.IsEnabled = true;
            }
        }

        /// <summary>
        /// The tenor count differs between curves, so a new GridView is built for each curve. The
        /// first column is Date, then one column per tenor, with column i bound to Values_[i]. For
        /// example, tenors "1Y" and "3Y" give columns bound to Values_[0] and Values_[1]. Headers
        /// and values line up only by position.
        /// </summary>
        private void curveListDataView_dynamic_columns(MarketDataViewModel.CurveData curveData)
        {
            GridView view = new GridView();
            curveListDataView_.View = view;
            view.Columns.Add(new GridViewColumn { Header = "Date", DisplayMemberBinding = new Binding("RefDate_"), Width = 80 });
            for (int i = 0; i < curveData.Tenors_.Count; i++)
                view.Columns.Add(new GridViewColumn { Header = curveData.Tenors_[i], DisplayMemberBinding = new Binding("Values_[" + i + "]") });
        }

        private void refreshButton_Click(object sender, RoutedEventArgs e)
        {
            // This re-reads the newest date and refills both name lists in place, replacing the
            // names shown.
            lastDatePicker_.SelectedDate = MarketDataViewModel_.lastDate();
            index_curve_list_load();
        }

        /// <summary>
        /// Setting DialogResult on the hosting Window closes a window opened with ShowDialog, and
        /// the caller reads true from ShowDialog.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
