/*
 * An editor that lists the curve names for the latest available date and shows the rows of the
 * held YieldCurve in a grid. Picking a name reloads that same YieldCurve in place. The grid is
 * bound to its row list, so a refresh is enough to show the new rows. OK and Cancel set
 * DialogResult on the parent, so the control must be the direct Content of a Window shown with
 * ShowDialog, as CurveButton does.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace InsuranceHedge
{
    /// <summary>
    /// YieldCurveLoader.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class YieldCurveLoader : UserControl
    {
        /// <summary>
        /// Assigning this public field directly skips the grid rebinding that the property setter
        /// does.
        /// </summary>
        public YieldCurve yieldCurve_;
        public YieldCurve YieldCurve_
        {
            get
            {
                return yieldCurve_;
            }
            set
            {
                yieldCurve_ = value;
                // The grid is bound to the list instance itself. loadCurveData clears and refills
                // that same list, so Items.Refresh is enough afterwards.
                curveDataGrid_.ItemsSource = value.ResultCuveData_;
                curveDataGrid_.Items.Refresh();
            }
        }

        public DateTime RefDate_ { get; set; }

        public YieldCurveLoader()
        {
            InitializeComponent();
            YieldCurve_ = new YieldCurve();
            // initialize_refDate runs first because curveListload queries curve names for
            // RefDate_.
            initialize_refDate();
            curveListload();

            this.DataContext = this;
        }

        public YieldCurveLoader(YieldCurve yieldCurve)
        {
            InitializeComponent();
            YieldCurve_ = yieldCurve;
            initialize_refDate();
            curveListload();

            this.DataContext = this;
        }

        private void curveListload()
        {
            clsHDAT_CURVEDATA_TB dao = new clsHDAT_CURVEDATA_TB();
            DataTable dt = dao.SelectCurveListSelect(RefDate_);

            List<string> curveList = new List<string>();
            foreach (DataRow row in dt.Select())
            {
                // Only the first column of each row is used, as the curve name.
                curveList.Add(Convert.ToString(row[0]));
            }

            curveListView_.ItemsSource = curveList;
        }

        private void initialize_refDate()
        {
            var server_DAO = new clsHDAT_CURVEDATA_TB();
            try
            {
                // A failure from the query or the conversion is swallowed. RefDate_ then keeps
                // DateTime.MinValue, and the curve list is queried for that date.
                RefDate_ = ConvertingTool.ToDateTime(server_DAO.SelectMaxDateSelect());
            }
            catch (Exception)
            {
            }
        }
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime d = RefDate_;
            string s = this.curveListView_.SelectedItem as string;

            // Rows are always loaded with the MarketDataAsset rate type. A date with no data
            // throws NoMarketDataExistException, which is not caught here.
            yieldCurve_.loadCurveData(d, s, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.MarketDataAsset);
            curveDataGrid_.Items.Refresh();
        }

        /// <summary>
        /// DialogResult true makes the parent's ShowDialog return true, and CurveButton then takes
        /// the edited curve.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        /// <summary>
        /// DialogResult false tells CurveButton to discard the edits.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
