/*
 * Shows a ShocksSection's variable shocks in a list and binds the main grid to that section. The
 * user can remove the selected shock, or double-click a row to mark its shock as selected.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// ShocksSectionView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ShocksSectionView : UserControl
    {
        public ShocksSection ViewModel_
        {
            get;
            set;
        }

        public ShocksSectionView()
        {
            InitializeComponent();
        }

        public void read_shocks(ShocksSection shocksSection)
        {
            ViewModel_ = shocksSection;
            mainGrid_.DataContext = ViewModel_;
            // get_variableShocks returns a copied List that reports no changes, so ItemsSource
            // must be reassigned whenever the section's children change.
            shocksListView_.ItemsSource = ViewModel_.get_variableShocks();
        }

        private void RemoveShockButton_Click(object sender, RoutedEventArgs e)
        {
            VariableShock s = shocksListView_.SelectedItem as VariableShock;
            if (s != null)
            {
                // remove_shock also refreshes the section's stored view. This list is then rebound
                // and its default collection view refreshed.
                ViewModel_.remove_shock(s);
                shocksListView_.ItemsSource = ViewModel_.get_variableShocks();

                ICollectionView view = CollectionViewSource.GetDefaultView(shocksListView_.ItemsSource);
                view.Refresh();
            }
        }

        private void shocksListView__PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = shocksListView_.SelectedItem as Shock;
            // Null when nothing is selected or when the selected item is not a Shock.
            if (row != null)
            {
                row.IsSelected_ = true;
            }
        }
    }
}
