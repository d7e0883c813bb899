/*
 * Code-behind for the result options view. setViewModel binds mainGrid_ to the category, and the
 * button opens a modal folder browser owned by SettingViewModel.OwnerWindow_.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator

{
    public partial class ResultOptionCategoryView : UserControl
    {
        public ResultOptionCategory ViewModel_ { get; set; }
        public ResultOptionCategoryView()
        {
            InitializeComponent();
            
        }

        public void setViewModel(ResultOptionCategory vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            WPFFolderBrowser.WPFFolderBrowserDialog folderBrowserDialog = new WPFFolderBrowser.WPFFolderBrowserDialog();
            folderBrowserDialog.ShowDialog(SettingViewModel.OwnerWindow_);
        }
    }
}
