/*
 * Shows one ValueRef, whose value is either typed in or taken by picking a VALUE variable; picking
 * a variable copies that variable's value into the ValueRef. Only one of the two inputs is enabled
 * at a time, following IsRefUsing_.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// One scalar input: label, value, and the choice of a scenario variable to take it from.
    /// </summary>
    public partial class ValueRefView : UserControl
    {
        public ValueRef ViewModel_ { get; set; }

        public ValueRefView()
        {
            InitializeComponent();
        }

        public void read_value(ValueRef valueRef)
        {
            ViewModel_ = valueRef;
            mainGrid_.DataContext = ViewModel_;
            // A width of zero or less leaves the label at its layout width.
            if (ViewModel_.LabelWidth_ > 0)
                nameLb_.Width = ViewModel_.LabelWidth_;
            refListBox_.ItemsSource = ViewModel_.ValueVariables_;

            // A used reference other than "None" is shown as selected; otherwise index 0 is
            // selected, the "None" entry that refresh_value_variable puts first.
            if (ViewModel_.IsRefUsing_ && ViewModel_.Value_Ref_.Name_ != "None")
                refListBox_.SelectedItem = ViewModel_.Value_Ref_;
            else
                refListBox_.SelectedIndex = 0;
            set_enable();
        }

        private void set_enable()
        {
            refListBox_.IsEnabled = ViewModel_.IsRefUsing_;
            valueTb_.IsEnabled = !ViewModel_.IsRefUsing_;
        }

        private void refUseCB__Checked(object sender, RoutedEventArgs e)
        {
            // Returns until read_value has set a view model.
            if (ViewModel_ == null)
                return;
            set_enable();
        }

        private void refListBox__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ValueVariable item = refListBox_.SelectedItem as ValueVariable;
            if (item == null)
                return;

            // The compare ignores case, and the variable's value is copied at the moment it is
            // picked, not followed afterwards.
            if (item.Name_.ToUpper() != "NONE")
            {
                ViewModel_.Value_Ref_ = item;
                ViewModel_.Value_ = item.Value_;
            }
            else
            {
                // Picking "None" drops the reference but leaves the last value in place.
                ViewModel_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            }
        }
    }
}
