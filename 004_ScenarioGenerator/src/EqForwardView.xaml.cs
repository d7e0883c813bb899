/*
 * Code-behind for the equity forward view; read_calc makes the given EqForward the DataContext, so
 * XAML bindings resolve against that calculation once it is called.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// EqForwardView.xaml에 대한 상호 작용 논리
    /// </summary>
	public partial class EqForwardView : UserControl
    {
        public EqForwardView()
        {
            InitializeComponent();
        }

        public EqForward ViewModel_ { get; set; }

        public void read_calc(EqForward calc)
        {
            ViewModel_ = calc;
            DataContext = ViewModel_;
        }
    }
}
