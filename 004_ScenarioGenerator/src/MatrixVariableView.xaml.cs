/*
 * Code-behind for the matrix variable view; it only loads its XAML layout.
 */
namespace ScenarioGenerator
{
    using System.Windows.Controls;

    public partial class MatrixVariableView : UserControl
    {
        public MatrixVariableView()
        {
            InitializeComponent();
        }
    }
}
