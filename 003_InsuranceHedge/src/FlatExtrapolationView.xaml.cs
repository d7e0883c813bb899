using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    /// <summary>
    /// FlatExtrapolationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FlatExtrapolationView : UserControl
    {
        public FlatExtrapolationView()
        {
            InitializeComponent();
        }
    }
}
