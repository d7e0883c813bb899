using DatabaseLayer;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    /// <summary>
    /// VanillaIRS_SwapView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VanillaIRS_SwapView : UserControl
    {
        public VanillaIRS_SwapView()
        {
            InitializeComponent();
            
        }
    }
}
