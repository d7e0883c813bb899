/*
 * Code-behind for the new-shock name dialog. On each edit it checks the typed name against
 * ExistNames_. A match shows the message, disables OK and reddens the box border until the name no
 * longer matches. OK and Cancel close the hosting window with a true or false dialog result.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ScenarioGenerator
{
    /// <summary>
    /// NewShockNameView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NewShockNameView : UserControl
    {
        public List<string> ExistNames_ { get; set; }
        public NewShockNameView()
        {
            InitializeComponent();

            // Starts empty. Callers assign the names to reject before setting the box text, as
            // NewScenarioCommand does for scenarios, so the first check sees them.
            ExistNames_ = new List<string>();
        }

        private void nameTb__TextChanged(object sender, TextChangedEventArgs e)
        {
            if (NameDuplicationCheck.NameContain(ExistNames_, nameTb_.Text))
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
