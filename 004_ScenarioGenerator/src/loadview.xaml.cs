/*
 * Dialog that lists scenario sets from the view model's DAOList_ and returns the chosen one.
 * Picking a row stores it in ViewModel_.SelectedDAO_ and enables OK, and OK or Cancel sets the
 * hosting Window's DialogResult and closes it.
 */
using System.Windows.Controls;
using DatabaseLayer;
using System.Windows;

namespace ScenarioGenerator
{
    /// <summary>
    /// LoadView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LoadView : UserControl
    {
        public LoadViewModel ViewModel_ { get; set; }
        public LoadView()
        {
            InitializeComponent();
            // OK stays disabled until a row has been selected.
            OKBtn_.IsEnabled = false;
        }

        /// <summary>
        /// Must be called before the dialog is shown, or the list has no items to display.
        /// </summary>
        public void setViewModel(LoadViewModel viewModel)
        {
            ViewModel_ = viewModel;
            scenarioSetListView_.ItemsSource = ViewModel_.DAOList_;
        }

        private void RefreshButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Assumes this control is the direct content of its Window.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Window).DialogResult = true;
            (this.Parent as Window).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Window).DialogResult = false;
            (this.Parent as Window).Close();
        }

        private void scenarioSetListView__SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            clsSCENARIO_SET_INFO_TB item = scenarioSetListView_.SelectedItem as clsSCENARIO_SET_INFO_TB;
            if (item != null)
            {
                ViewModel_.SelectedDAO_ = item;
                OKBtn_.IsEnabled = true;
            }
        }
    }
}
