/*
 * Shows the settings of a GBM local-volatility process by placing each part's own view into a host
 * grid. read_model connects the view to a GBMLocalVolViewModel, and the load button later writes
 * saved parameters into that same model.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

using InsuranceHedge;
using ScenarioGenerator.Scenario.Process.IRCalibrationTools.Gaussian_HW;

namespace ScenarioGenerator
{
    /// <summary>
    /// GBMLocalVolView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GBMLocalVolView : UserControl
    {
        public GBMLocalVolViewModel ViewModel_ { get; set; }
        public GBMLocalVolView()
        {
            InitializeComponent();
        }
        public void read_model(GBMLocalVolViewModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;

            // Each host grid is cleared before the new view is added, so calling read_model again
            // replaces the views instead of stacking them.
            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(model.X0_.view());

            rfCurveGrid_.Children.Clear();
            rfCurveGrid_.Children.Add(model.RfCurve_.view());

            divCurveGrid_.Children.Clear();
            divCurveGrid_.Children.Add(model.DivCurve_.view());

            volSurfaceGrid_.Children.Clear();
            volSurfaceGrid_.Children.Add(model.VolSurface_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow metro = new MetroWindow();
            metro.Width = 400;
            metro.Height = 400;

            GBMLocalVolModelParameter parameter = new GBMLocalVolModelParameter();
            FileUserDataViewModel fileUserDataViewModel = new FileUserDataViewModel(parameter);
            fileUserDataViewModel.file_userdatalist_load();
            metro.Content = fileUserDataViewModel.view();
            // On OK the values are copied into the model's existing X0, curve and surface objects
            // rather than replacing them, so the views placed by read_model still show the same
            // objects. This matches GBMLocalVolViewModel.setParameter.
            bool? result = metro.ShowDialog();
            if (result == true && result != null)
            {
                this.ViewModel_.X0_.Value_ = parameter.X0_;
                this.ViewModel_.RfCurve_.setCurveData(parameter.RfCurve_.YieldTsCurveData_);
                this.ViewModel_.DivCurve_.setCurveData(parameter.DivCurve_.YieldTsCurveData_);
                this.ViewModel_.VolSurface_.setSurfaceData(parameter.VolSurface_);
            }
        }
    }
}
