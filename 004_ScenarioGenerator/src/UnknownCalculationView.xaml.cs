/*
 * Code-behind for the generic calculation view returned by several calculation types; it only
 * loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class UnknownCalculationView : UserControl
    {
        public UnknownCalculationView()
        {
            InitializeComponent();
        }
    }
}
