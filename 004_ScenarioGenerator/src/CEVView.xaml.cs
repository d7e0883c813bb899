/*
 * Code-behind for the CEV model view with a term-structure volatility curve. read_model binds the
 * view model and shows its info panel and each input's own view. The load button fills the inputs
 * from a saved CEVModelParameter by writing through ViewModel_, so read_model must have run first.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using InsuranceHedge;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CEVView.xaml
    /// </summary>
    public partial class CEVView : UserControl
    {
        public CEVViewModel ViewModel_ { get; set; }


        public CEVView()
        {
            InitializeComponent();
        }
        public void read_model(CEVViewModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;
            // Every grid is cleared before its child is added, so a second read_model call
            // replaces the subviews instead of stacking them.
            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(model.X0_.view());
            rfCurveGrid_.Children.Clear();
            rfCurveGrid_.Children.Add(model.RfCurve_.view());
            divCurveGrid_.Children.Clear();
            divCurveGrid_.Children.Add(model.DivCurve_.view());
            volCurveGrid_.Children.Clear();
            volCurveGrid_.Children.Add(model.VolCurve_.view());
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
            // The dialog's view model wraps this same object, so the selection made in the dialog
            // is read from it afterwards.
            CEVModelParameter parameter = new CEVModelParameter();
            FileUserDataViewModel vm = new FileUserDataViewModel(parameter);
            vm.file_userdatalist_load();
            dlg.Content = vm.view();
            Nullable<bool> dialogresult = dlg.ShowDialog();
            // Values are copied only on a true dialog result. The volatility is set from
            // VolTsCurveData_ through setCurveData, matching CEVViewModel.setParameter.
            if (dialogresult == true && dialogresult != null)
            {
               ViewModel_.X0_.Value_ = parameter.X0_;
               ViewModel_.RfCurve_.setCurveData(parameter.RfCurve_.YieldTsCurveData_);
               ViewModel_.DivCurve_.setCurveData(parameter.DivCurve_.YieldTsCurveData_);
               ViewModel_.VolCurve_.setCurveData(parameter.VolCurve_.VolTsCurveData_);
               ViewModel_.Leverage_.Value_ = parameter.Leverage_;
            }
        }
    }
}
