/*
 * Code-behind for the vanilla equity option editor; read_calc binds the option to the main grid
 * and replaces the drift and sigma grids' contents with the Rf and Sigma sub-views, with no radio
 * buttons to hide them.
 */
using QLNet;
using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace ScenarioGenerator
{
	/// <summary>
	/// VanillaEqOptionView.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class VanillaEqOptionView : UserControl
    {
        public VanillaEqOption ViewModel_ { get; set; }
        
        public VanillaEqOptionView()
        {
            InitializeComponent();
        }

        public void read_calc(VanillaEqOption option)
        {
            ViewModel_ = option;
            mainGrid_.DataContext = ViewModel_;

            driftGrid_.Children.Clear();
            driftGrid_.Children.Add(ViewModel_.Rf_.view());
            sigmaGrid_.Children.Clear();
            sigmaGrid_.Children.Add(ViewModel_.Sigma_.view());
        }
    }
}
