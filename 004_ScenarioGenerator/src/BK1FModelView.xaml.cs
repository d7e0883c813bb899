using System.Windows;
using System.Windows.Controls;




namespace ScenarioGenerator
{
    /// <summary>
    /// BK1FModelView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class BK1FModelView : UserControl
    {
        public HullWhite1FactorModel ViewModel_ { get; set; }

        public BK1FModelView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Serves HW1F and BK1F, which derives from it. Every host grid below is cleared before
        /// its view is added, so calling this again swaps the views in place rather than stacking
        /// them.
        /// </summary>
        public void read_model(HullWhite1FactorModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;

            // info viewable
            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            // fitting viewable
            fittingCurveGrid_.Children.Clear();
            fittingCurveGrid_.Children.Add(ViewModel_.FittingCurve_.view());

            // paraAlpha viewable
            paraAlphaCurveGrid_.Children.Clear();
            paraAlphaCurveGrid_.Children.Add(ViewModel_.ParameterAlphaCurve_.view());

            // paraSigma viewable
            paraSigmaCurveGrid_.Children.Clear();
            paraSigmaCurveGrid_.Children.Add(ViewModel_.ParameterSigmaCurve_.view());

            // mc calibration viewable
            marketConsistentCalibrationGrid_.Children.Clear();
            marketConsistentCalibrationGrid_.Children.Add(ViewModel_.MarketConsistentCalibrationViewModel_.view());

            // additional calculation viewable
            additionalCalculationGrid_.Children.Clear();
            // This goes through the argument rather than ViewModel_; both refer to the same object
            // here.
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        /// <summary>
        /// GetIndex is zero-based, so the header is shifted by one to number rows from 1.
        /// </summary>
        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }

        private void parameterDataGrid_LoadingRow(object sender, DataGridRowEventArgs e) { e.Row.Header = (e.Row.GetIndex() + 1).ToString(); }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            var window = new MahApps.Metro.Controls.MetroWindow();
            {
                window.Width = 400;
                window.Height = 400;

                // The dialog loads the saved parameter set into this scratch instance. The live
                // model is only touched if the dialog returns true; cancel or close leaves it
                // unchanged.
                // The model's own parameter type, so each model lists its own parameter folder.
                HW1FModelParameter tmp_model = ViewModel_.get_parameter() as HW1FModelParameter;
                var view = new FileUserDataViewModel(tmp_model);
                view.file_userdatalist_load();

                window.Content = view.view();
                if (window.ShowDialog() == true)
                {
                    // Only the fitted yield curve and the alpha and sigma parameter curves are
                    // copied into the live model.
                    ViewModel_.FittingCurve_.setCurveData(tmp_model.FittingCurve_.YieldTsCurveData_);
                    ViewModel_.ParameterAlphaCurve_.setParaData(tmp_model.AlphaCurve_.ParaTsCurveData_);
                    ViewModel_.ParameterSigmaCurve_.setParaData(tmp_model.SigmaCurve_.ParaTsCurveData_);
                }
            }
        }
    }
}
