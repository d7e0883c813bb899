/*
 * Dialog body for entering a new name: each edit of the name box is checked against ExistNames_,
 * and a match shows the message label, disables OK and turns the border red. OK and Cancel set the
 * hosting window's DialogResult to true or false and close it, so the control must be the direct
 * content of a Window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for NewSimpleVariableShockItemView.xaml
    /// </summary>
    public partial class NewSimpleVariableShockItemView : UserControl
    {
        /// <summary>
        /// Starts empty, so the check rejects nothing until the caller fills it with the names
        /// already in use.
        /// </summary>
        public List<string> ExistNames_ { get; set; }

        public NewSimpleVariableShockItemView()
        {
            InitializeComponent();

            ExistNames_ = new List<string>();
        }

        private void nameTb__TextChanged(object sender, TextChangedEventArgs e)
        {
            if(NameDuplicationCheck.NameContain(ExistNames_, this.nameTb_.Text))
            {
                this.messageLb_.Visibility = Visibility.Visible;
                this.okBtn_.IsEnabled = false;
                this.nameTb_.BorderBrush = Brushes.Red;
            }
            else
            {
                this.messageLb_.Visibility = Visibility.Collapsed;
                this.okBtn_.IsEnabled = true;
                this.nameTb_.BorderBrush = Brushes.Black;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
