/*
 * Shows the models of a local repository. setViewModel binds the main grid to a
 * XenLocalRepositoryViewModel and fills the list from its XenModels_, and the refresh button asks
 * that view model to reload them.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The models in the local repository.
    /// </summary>
    public partial class XenLocalRepositoryView : UserControl, ISetViewModel<XenLocalRepositoryViewModel>
    {
        public static double Width_ = 500;
        public static double Height_ = 400;

        public XenLocalRepositoryViewModel ViewModel_ { get; set; }

        public XenLocalRepositoryView()
        {
            InitializeComponent();
        }

        public void setViewModel(XenLocalRepositoryViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            xenModelListView_.ItemsSource = ViewModel_.XenModels_;
        }

        /// <summary>
        /// This depends on setViewModel having run first, because ViewModel_ stays null until then.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.refresh_xenModels();
        }
    }
}
