/*
 * Hosts a property grid and wires its buttons to clear the selected object and to toggle the
 * description and toolbar panels. When the shown object reports a property change, the grid
 * redraws.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator.property
{
    /// <summary>
    /// WpfPropertyView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WpfPropertyView : UserControl
    {
        public WpfPropertyView()
        {
            InitializeComponent();

            // The description panel and the toolbar both start visible. Each click handler below
            // flips one of them.
            PropertyGrid1.HelpVisible = true;
            PropertyGrid1.ToolbarVisible = true;
        }

        /// <summary>
        /// Re-reads the grid's list so edits made outside the grid appear in it.
        /// </summary>
        private void Vehicle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyGrid1.RefreshPropertyList();
        }

        private void NoSelection_Click(object sender, RoutedEventArgs e)
        {
            // A null selection leaves the grid with no object to show.
            PropertyGrid1.SelectedObject = null;
        }

        private void ShowDescrip_Click(object sender, RoutedEventArgs e)
        {
            PropertyGrid1.HelpVisible = !PropertyGrid1.HelpVisible;
        }

        private void ShowToolbar_Click(object sender, RoutedEventArgs e)
        {
            PropertyGrid1.ToolbarVisible = !PropertyGrid1.ToolbarVisible;
        }
    }
}
