/*
 * Code-behind for the local-volatility CEV model view. read_model makes the view model the data
 * context and places each input's own view into its grid. The load button fills those inputs from
 * a saved CEVLocalVolModelParameter, and because the click handler writes through ViewModel_,
 * read_model has to run first.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using InsuranceHedge;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CEVLocalVolView.xaml
    /// </summary>
    public partial class CEVLocalVolView : UserControl
    {
        public CEVLocalVolViewModel ViewModel_ { get; set; }


        public CEVLocalVolView()
        {
            InitializeComponent();
        }
        public void read_model(CEVLocalVolViewModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;

            // Each input grid is cleared before its child view is added, so calling read_model
            // again replaces the subviews rather than duplicating them.
            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(model.X0_.view());
            rfCurveGrid_.Children.Clear();
            rfCurveGrid_.Children.Add(model.RfCurve_.view());
            divCurveGrid_.Children.Clear();
            divCurveGrid_.Children.Add(model.DivCurve_.view());
            volSurfaceGrid_.Children.Clear();
            volSurfaceGrid_.Children.Add(model.VolSurface_.view());
            leverageGrid_.Children.Clear();
            leverageGrid_.Children.Add(model.Leverage_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }
        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow dlg = new MetroWindow();
            dlg.Width = 400;
            dlg.Height = 400;
            CEVLocalVolModelParameter parameter = new CEVLocalVolModelParameter();
            FileUserDataViewModel vm = new FileUserDataViewModel(parameter);
            vm.file_userdatalist_load();
            dlg.Content = vm.view();
            Nullable<bool> dialogresult = dlg.ShowDialog();
            // Values are copied only when ShowDialog returns true. Curves and the surface receive
            // data through setCurveData and setSurfaceData, so the view model keeps the same curve
            // and surface objects.
            if (dialogresult == true && dialogresult != null)
            {
                ViewModel_.X0_.Value_ = parameter.X0_;
                ViewModel_.RfCurve_.setCurveData(parameter.RfCurve_.YieldTsCurveData_);
                ViewModel_.DivCurve_.setCurveData(parameter.DivCurve_.YieldTsCurveData_);
                ViewModel_.VolSurface_.setSurfaceData(parameter.VolSurface_);
                ViewModel_.Leverage_.Value_ = parameter.Leverage_;
            }
        }
    }
}
