/*
 * Code-behind for the new-set name dialog, whose OK and Cancel buttons close the hosting window
 * with a true or false dialog result. Unlike the scenario and shock name views, it has no
 * text-change handler, so the name is not checked while typed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    /// <summary>
    /// NewScenarioSetNameView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NewScenarioSetNameView : UserControl
    {
        public List<string> ExistNames_ { get; set; }
        public NewScenarioSetNameView()
        {
            InitializeComponent();

            ExistNames_ = new List<string>();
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
