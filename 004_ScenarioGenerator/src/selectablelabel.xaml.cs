using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// selectablelabel.xaml 에 대한 상호 작용 논리
    /// </summary>
    public partial class SelectableLabel : Label
    {
        /// <summary>
        /// Plain Label; its XAML declares no extra content or behaviour.
        /// </summary>
        public SelectableLabel()
        {
            InitializeComponent();
        }
    }
}
