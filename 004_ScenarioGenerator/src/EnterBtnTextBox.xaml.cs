namespace ScenarioGenerator
{
    /// <summary>
    /// EnterBtnTextBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class EnterBtnTextBox : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// Plain TextBox; its XAML declares no extra content or behaviour.
        /// </summary>
        public EnterBtnTextBox()
        {
            InitializeComponent();
        }
    }
}
