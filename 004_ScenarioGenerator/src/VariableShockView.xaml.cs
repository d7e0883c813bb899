/*
 * Code-behind for the editor of one VariableShock. read_shock binds the section as DataContext and
 * selects the first registered variable. That selection fills the grid of shocks the variable
 * defines, from which Add copies the selected shock into the section's list; Remove takes the
 * selected entry out of that list. The Remove button is enabled only after an entry is selected in
 * the using-shock grid and is disabled again after each removal.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace ScenarioGenerator
{
    /// <summary>
    /// VariableShockView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VariableShockView : UserControl
    {
        public VariableShock ViewModel_ { get; set; }
        public VariableShockView()
        {
            InitializeComponent();
            removeBtn_.IsEnabled = false;
        }


        /// <summary>
        /// Setting SelectedIndex to 0 fires registedVariableDataGrid__SelectionChanged, so the
        /// defined-shock grid is filled as soon as the view is loaded.
        /// </summary>
        public void read_shock(VariableShock variableShock)
        {
            this.ViewModel_ = variableShock;
            this.ViewModel_.initiate_variables();
            this.mainGrid_.DataContext = this.ViewModel_;
            this.registedVariableDataGrid_.SelectedIndex = 0;
        }

        /// <summary>
        /// Row headers are numbered from 1, so the first row shows "1".
        /// </summary>
        private void registedShockDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void usingShockDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// add_variableShock throws when the variable and shock pair is already listed; the message
        /// goes both to the output pane and to a message box.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            var selectedShock = definedShockDataGrid_.SelectedItem as Variable.Shock;
            if (selectedShock != null)
            {
                try
                {
                    ViewModel_.add_variableShock(selectedShock);
                }
                catch (Exception ex)
                {
                    MainWindow.OutputViewModel_.addOutput(ex.Message);
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var selectedUsingVShcok = usingShockDataGrid_.SelectedItem as VariableShock.UsingVariableShock;
            if (selectedUsingVShcok != null)
            {
                ViewModel_.remove_variableShock(selectedUsingVShcok);
                removeBtn_.IsEnabled = false;
            }
        }

        /// <summary>
        /// A null selection, such as while the grid is being cleared, leaves the defined-shock grid
        /// showing its earlier items.
        /// </summary>
        private void registedVariableDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedVariable = registedVariableDataGrid_.SelectedItem as Variable;
            if (selectedVariable != null)
            {
                definedShockDataGrid_.ItemsSource = selectedVariable.total_shock_list();
                definedShockDataGrid_.SelectedIndex = 0;
            }
        }

        private void usingShockDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VariableShock.UsingVariableShock selectedVariableShock = usingShockDataGrid_.SelectedItem as VariableShock.UsingVariableShock;
            if (selectedVariableShock != null)
            {
                removeBtn_.IsEnabled = true;
            }
        }
    }
}
