/*
 * Code-behind for a panel that lists parameter rows in one grid and receives its view model
 * through ISetViewModel rather than a read_parameter method. setViewModel stores the view model
 * and binds the grid. Selecting a row passes it to the view model as SelectedParameterData_, so
 * setViewModel must be called before any selection.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CryptoCurrencyParameterView.xaml
    /// </summary>
    public partial class CryptoCurrencyParameterView : System.Windows.Controls.UserControl, ISetViewModel<CryptoCurrencyModelParameter>
    {
        public CryptoCurrencyModelParameter ViewModel_ { get; set; }
        
        public CryptoCurrencyParameterView() {
            InitializeComponent();
        }
        public void setViewModel(CryptoCurrencyModelParameter vm)
        {
            ViewModel_ = vm;
            parameterDataGrid_.ItemsSource = ViewModel_.ParameterDataList_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {            
            CryptoCurrencyModelParameter.CryptoCurrencyModelParameterData selecteddata = this.parameterDataGrid_.SelectedItem as CryptoCurrencyModelParameter.CryptoCurrencyModelParameterData;
            // Clearing the selection gives null and leaves the last selected data in place.
            if (selecteddata != null)
            {
                this.ViewModel_.SelectedParameterData_ = selecteddata;             
            }
        }
    }
}
