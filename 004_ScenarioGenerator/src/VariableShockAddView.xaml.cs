using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// VariableShockAddView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VariableShockAddView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the view has no content or handlers.
        /// </summary>
        public VariableShockAddView()
        {
            InitializeComponent();
        }
    }
}
