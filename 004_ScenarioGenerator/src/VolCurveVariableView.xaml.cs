/*
 * Binds a volatility curve variable to its editor: the curve's own view goes into curveGrid_, and
 * two grids list the default shocks and the user's shocks. Only one grid holds a selection at a
 * time. Choosing a shock records it as the variable's selected shock and applies it to the curve
 * through do_shock. Add and remove act on the user list only.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// A volatility curve variable: its name, its curve and its shocks. Picking a shock in either grid
    /// makes it the selected shock and applies it to the curve.
    /// </summary>
    public partial class VolCurveVariableView : UserControl
    {
        public VolCurveVariable ViewModel_ { get; set; }

        public VolCurveVariableView()
        {
            InitializeComponent();
        }

        public void read_variable(VolCurveVariable variable)
        {
            ViewModel_ = variable;
            mainGrid_.DataContext = ViewModel_;
            // The grid is cleared first, so reading a variable again replaces the curve view
            // instead of adding a second one.
            curveGrid_.Children.Clear();
            // The curve view lists the scenario's curve variables, so the curve needs their section.
            ViewModel_.VolTsCurve_.VariablesSection_ = ViewModel_.Parent_ as VariablesSection;
            curveGrid_.Children.Add(ViewModel_.VolTsCurve_.view());
            defaultShockListDataGrid_.ItemsSource = ViewModel_.DefaultShockDefList_;
            shockListDataGrid_.ItemsSource = ViewModel_.ShockDefList_;
            // Selecting the first user shock raises the grid's SelectionChanged, so when the list
            // has items, that shock is applied as soon as the view opens.
            shockListDataGrid_.SelectedIndex = 0;
        }

        private void defaultShockListDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VolCurveVariable.VolCurveShock selectedShock = defaultShockListDataGrid_.SelectedItem as VolCurveVariable.VolCurveShock;
            if (selectedShock != null)
            {
                // Clearing the other grid raises that grid's handler with no selected item, which
                // it ignores, so only one shock is selected across both grids.
                shockListDataGrid_.SelectedIndex = -1;
                ViewModel_.SelectedShock_ = selectedShock;
                selectedShock.do_shock(ViewModel_);
            }
        }

        private void shockListDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VolCurveVariable.VolCurveShock selectedShock = shockListDataGrid_.SelectedItem as VolCurveVariable.VolCurveShock;
            if (selectedShock != null)
            {
                defaultShockListDataGrid_.SelectedIndex = -1;
                ViewModel_.SelectedShock_ = selectedShock;
                selectedShock.do_shock(ViewModel_);
            }
        }

        private void AddShockButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.addShock();
        }

        private void RemoveShockButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a shock selected in the user grid can be removed; with none selected, the click
            // does nothing.
            VolCurveVariable.VolCurveShock selected = shockListDataGrid_.SelectedItem as VolCurveVariable.VolCurveShock;
            if (selected != null)
            {
                ViewModel_.removeShock(selected);
            }
        }
    }
}
