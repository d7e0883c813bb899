/*
 * Code-behind for the yield curve variable view; it only loads its XAML layout.
 */
namespace ScenarioGenerator
{
    using System.Windows.Controls;

    public partial class ParaCurveVariableView : UserControl
    {
        public ParaCurveVariableView()
        {
            InitializeComponent();
        }
    }
}
