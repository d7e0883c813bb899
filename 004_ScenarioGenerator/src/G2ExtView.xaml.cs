/*
 * Shows a G2ExtModel in a WPF user control. read_model stores the model as the data context of
 * mainGrid_ and replaces each placeholder grid's content with a sub-view built by the model. These
 * cover the fitting curve, two alphas, two sigmas, the correlation, market-consistent calibration
 * and additional calculations. The two LoadingRow handlers number data grid rows in their row
 * headers.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// G2ExtView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class G2ExtView : UserControl
    {
        public G2ExtModel ViewModel_ { get; set; }

        public G2ExtView()
        {
            InitializeComponent();
        }

        public void read_model(G2ExtModel model)
        {
            ViewModel_ = model;

            mainGrid_.DataContext = ViewModel_;

            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            fittingCurveGrid_.Children.Clear();
            fittingCurveGrid_.Children.Add(ViewModel_.FittingCurve_.view());

            alpha1Grid_.Children.Clear();
            alpha1Grid_.Children.Add(ViewModel_.Alpha1_.view());

            alpha2Grid_.Children.Clear();
            alpha2Grid_.Children.Add(ViewModel_.Alpha2_.view());

            sigma1Grid_.Children.Clear();
            sigma1Grid_.Children.Add(ViewModel_.Sigma1_.view());

            sigma2Grid_.Children.Clear();
            sigma2Grid_.Children.Add(ViewModel_.Sigma2_.view());

            corrGrid_.Children.Clear();
            corrGrid_.Children.Add(ViewModel_.Corr_.view());

            marketConsistentCalibrationGrid_.Children.Clear();
            marketConsistentCalibrationGrid_.Children.Add(ViewModel_.MarketConsistentCalibrationViewModel_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so adding one makes the first row's header 1 and the tenth
            // row's header 10.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void parameterDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Same one-based numbering as tsDataGrid_LoadingRow, applied to the rows of the grid
            // wired to this handler.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
