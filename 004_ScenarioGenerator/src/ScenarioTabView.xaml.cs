/*
 * Code-behind for the scenario tab, which only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator

{
    public partial class ScenarioTabView : UserControl
    {
        public ScenarioTabView()
        {
            InitializeComponent();
        }
    }
}
