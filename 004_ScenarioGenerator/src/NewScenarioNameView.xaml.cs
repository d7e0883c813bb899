/*
 * Code-behind for the new-scenario name dialog. On every edit, a name already in ExistNames_ shows
 * the message, disables OK and turns the box border red. The OK and Cancel buttons close the
 * hosting window with a true or false dialog result.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ScenarioGenerator
{
    /// <summary>
    /// NewScenarioNameView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NewScenarioNameView : UserControl
    {
        public List<string> ExistNames_ { get; set; }
        public NewScenarioNameView()
        {
            InitializeComponent();

            // Starts as an empty list so the name check has a list to use even if the caller never
            // assigns one.
            ExistNames_ = new List<string>();
            // Runs after InitializeComponent because the combo box exists only once the XAML is
            // loaded.
            currencyCb_.SelectedItem = OptionVariable.DefaultCurrency_;
        }

        private void nameTb__TextChanged(object sender, TextChangedEventArgs e)
        {
            if(NameDuplicationCheck.NameContain(ExistNames_,nameTb_.Text))
            {
                messageLb_.Visibility = Visibility.Visible;
                okBtn_.IsEnabled = false;
                nameTb_.BorderBrush = Brushes.Red;
            }
            else
            {
                messageLb_.Visibility = Visibility.Hidden;
                okBtn_.IsEnabled = true;
                nameTb_.BorderBrush = Brushes.Black;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The view must be the direct content of a Window, as the commands set it, because the
            // result is set on that parent window.
            Window parentWindow = Parent as Window;

            parentWindow.DialogResult = true;
            parentWindow.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Window parentWindow = Parent as Window;

            parentWindow.DialogResult = false;
            parentWindow.Close();
        }
    }
}
