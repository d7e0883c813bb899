/*
 * Code-behind of a TextBox subclass whose constructor only loads its XAML.
 */
namespace ScenarioGenerator
{
    public partial class RoundTextBox : System.Windows.Controls.TextBox
    {
        public RoundTextBox()
        {
            InitializeComponent();
        }
    }
}
