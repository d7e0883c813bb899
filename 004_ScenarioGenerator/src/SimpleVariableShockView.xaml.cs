using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// SimpleVariableShockView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SimpleVariableShockView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the view has no event handlers.
        /// </summary>
        public SimpleVariableShockView()
        {
            InitializeComponent();
        }
    }
}
