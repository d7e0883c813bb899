/*
 * Shows a CIR1FExtModel in a WPF user control. read_model makes the model the main grid's data
 * context and fills each placeholder grid with a view built by the model or one of its parts. The
 * parameter load button opens a modal window in which a file-based user-data view fills a fresh
 * CIR1FExtModelParameter, then copies its values into the current model. read_model must run
 * before that button is used, since the click handler writes through ViewModel_.
 */
using System.Windows.Controls;
using System.Windows;
using MahApps.Metro.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CIR1FExtModelView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CIR1FExtModelView : UserControl
    {
        public CIR1FExtModel ViewModel_ { get; set; }        
        public CIR1FExtModelView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each placeholder grid is cleared before its view is added, so calling this again with
        /// another model replaces the views instead of stacking them.
        /// </summary>
        public void read_model(CIR1FExtModel model)
        {            
            ViewModel_ = model;           
            mainGrid_.DataContext = ViewModel_;     
            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            fittingCurveGrid_.Children.Clear();
            fittingCurveGrid_.Children.Add(ViewModel_.FittingCurve_.view());

            r0Grid_.Children.Clear();
            r0Grid_.Children.Add(ViewModel_.R0_.view());

            alphaGrid_.Children.Clear();
            alphaGrid_.Children.Add(ViewModel_.Alpha_.view());

            longtermGrid_.Children.Clear();
            longtermGrid_.Children.Add(ViewModel_.LongTerm_.view());

            sigmaGrid_.Children.Clear();
            sigmaGrid_.Children.Add(ViewModel_.Sigma_.view());

            calibrationGrid_.Children.Clear();            

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }
        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1" and the tenth "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void parameterDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            var window = new MetroWindow();
            window.Width = 400;
            window.Height = 400;

            var model = new CIR1FExtModelParameter();
            // The file view fills this new parameter object, which is read back once the dialog
            // closes.
            FileUserDataViewModel view = new FileUserDataViewModel(model);          
            view.file_userdatalist_load();

            window.Content = view.view();
            bool? result = window.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true copies values; false
            // or null leaves the current model unchanged.
            if (result == true)
            {
                // The curve goes through setCurveData, while the scalar parameters are set on each
                // part's Value_.
                ViewModel_.FittingCurve_.setCurveData(model.FittingCurve_.YieldTsCurveData_);

                ViewModel_.R0_.Value_ = model.R0_;
                ViewModel_.Alpha_.Value_ = model.Alpha_;
                ViewModel_.LongTerm_.Value_ = model.LongTerm_;
                ViewModel_.Sigma_.Value_ = model.Sigma_;
            }          
        }
    }
}
