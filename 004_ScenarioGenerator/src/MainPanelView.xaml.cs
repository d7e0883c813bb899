/*
 * Code-behind for the main Metro window, which only loads its XAML content.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;


namespace ScenarioGenerator

{
    public partial class MainPanelView : MetroWindow
    {
        public MainPanelView()
        {
            InitializeComponent();
        }
    }
}
