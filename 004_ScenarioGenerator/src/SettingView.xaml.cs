/*
 * Settings dialog content that lists the view model's option categories and shows the selected
 * category's view next to the list. The OK and Cancel buttons set the hosting window's
 * DialogResult and close it, so the caller can tell which button was pressed.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator

{
    public partial class SettingView : UserControl
    {
        public SettingViewModel ViewModel_ { get; set; }

        public SettingView()
        {
            InitializeComponent();
        }

        public void setViewModel(SettingViewModel vm)
        {
            ViewModel_ = vm;
            settingCategoryListView_.ItemsSource = vm.OptionCategoryList_;
        }
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The cast holds only while this view is the direct content of its Window.
            Window thisWindow = (Window)this.Parent;
            thisWindow.DialogResult = true;
            thisWindow.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Window thisWindow = (Window)this.Parent;
            thisWindow.DialogResult = false;
            thisWindow.Close();
        }

        private void settingCategoryListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
      
            // Each selection builds a fresh view for the category and replaces whatever the detail
            // grid held.
            OptionCategory selectItemCategory = settingCategoryListView_.SelectedItem as OptionCategory;
            settingDetailGrid_.Children.Clear();
            settingDetailGrid_.Children.Add(selectItemCategory.view());
        }

    }
}
