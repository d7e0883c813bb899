/*
 * Displays a ValueVariable with two shock grids, one for the built-in defaults and one for the
 * custom list, and keeps at most one shock selected across them. Each selection, and each edit of
 * the base value, reruns the selected shock so that ShockedValue_ follows the user's choice.
 * read_variable must be called first, since all handlers use ViewModel_.
 */
namespace ScenarioGenerator
{
    using System.Windows.Controls;

    public partial class ValueVariableView : UserControl
    {
        public ValueVariableView()
        {
            InitializeComponent();
        }

        public ValueVariable ViewModel_ { get; set; }

        private void DataGrid_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Row headers count from 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void read_variable(ValueVariable valueVariable)
        {
            ViewModel_ = valueVariable;

            mainGrid_.DataContext = ViewModel_;

            defaultShockListDataGrid_.ItemsSource = ViewModel_.DefaultShockDefList_;
            shockListDataGrid_.ItemsSource = ViewModel_.ShockDefList_;
            // When the custom list has a row, selecting it here fires the selection handler and
            // makes that shock the current one.
            shockListDataGrid_.SelectedIndex = 0;
        }

        private void shockListDataGrid_BeginningEdit(object sender, System.Windows.Controls.DataGridBeginningEditEventArgs e)
        {
        }

        private void definedShockListDataGrid__SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ValueVariable.ValueShock selectedShock = defaultShockListDataGrid_.SelectedItem as ValueVariable.ValueShock;
            if (selectedShock != null)
            {
                // Clearing the other grid fires its SelectionChanged with no item, which its null
                // check ignores; this keeps only one shock highlighted.
                shockListDataGrid_.SelectedIndex = -1;
                ViewModel_.SelectedShock_ = selectedShock;
                selectedShock.do_shock(ViewModel_);
            }
        }

        private void shockListDataGrid__SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ValueVariable.ValueShock selectedShock = shockListDataGrid_.SelectedItem as ValueVariable.ValueShock;
            if (selectedShock != null)
            {
                defaultShockListDataGrid_.SelectedIndex = -1;
                ViewModel_.SelectedShock_ = selectedShock;
                selectedShock.do_shock(ViewModel_);
            }
                
        }

        private void AddShockButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel_.addShock();
        }

        private void RemoveShockButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Removal works only from the custom grid.
            ValueVariable.ValueShock selected = shockListDataGrid_.SelectedItem as ValueVariable.ValueShock;

            if (selected != null)
            {
                ViewModel_.removeShock(selected);
            }
        }

        private void nameDuplicateTextBox_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            
        }

        private void ValueTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            var valueTextBox = sender as System.Windows.Controls.TextBox;
            double dValue = 0.0;

            // Text that does not parse leaves Value_ and ShockedValue_ as they were; parsed text
            // updates Value_ and reruns SelectedShock_, so typing 50 with ADDUP selected gives 51.
            if (double.TryParse(valueTextBox.Text, out dValue))
            {
                ViewModel_.Value_ = dValue;
                ViewModel_.SelectedShock_.do_shock(ViewModel_);
            }
        }
    }
}
