/*
 * Code-behind that binds a CEVConstViewModel to its XAML and lets the user fill the model's five
 * constant inputs from a saved parameter set. read_model must run before the load button is used,
 * because the click handler writes through ViewModel_.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using InsuranceHedge;
using System.Xml.Serialization;
using MahApps.Metro.Controls;
using System.Linq.Expressions;
using System.Windows.Threading;


namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CEVConstView.xaml
    /// </summary>
    public partial class CEVConstView : UserControl
    {
        public CEVConstViewModel ViewModel_ { get; set; }

        public CEVConstView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clearing the grid before adding keeps repeated calls from stacking a second calculation
        /// view.
        /// </summary>
        public void read_model(CEVConstViewModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;
            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }
        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow dlg = new MetroWindow();
            dlg.Width = 400;
            dlg.Height = 400;
            CEVConstModelParameter parameter = new CEVConstModelParameter();
            FileUserDataViewModel vm = new FileUserDataViewModel(parameter);
            vm.file_userdatalist_load();
            dlg.Content = vm.view();
            Nullable<bool> dialogresult = dlg.ShowDialog();
            // Values are copied only on a true result; closing the dialog any other way leaves the
            // view model as it was.
            if (dialogresult == true && dialogresult != null)
            {
                // The dialog's view model was built on this same parameter object, so the
                // selection made there is read back from it here.
                ViewModel_.X0_.Value_ = parameter.SelectedParameterData_.X0_;
                ViewModel_.RF_.Value_ = parameter.SelectedParameterData_.Rf_;
                ViewModel_.Dividend_.Value_ = parameter.SelectedParameterData_.Div_;
                ViewModel_.Sigma_.Value_ = parameter.SelectedParameterData_.Sigma_;
                ViewModel_.Leverage_.Value_ = parameter.SelectedParameterData_.Leverage_;
            }
        }
    }
}
