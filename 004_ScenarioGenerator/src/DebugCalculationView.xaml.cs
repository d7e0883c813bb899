/*
 * Code-behind for a WPF user control that only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class DebugCalculationView : UserControl
    {
        public DebugCalculationView()
        {
            InitializeComponent();
        }

    }
}
