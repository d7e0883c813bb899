/*
 * Shows a VanillaFloatingLeg: the leg is bound to the main grid and its CashFlowList_ fills
 * cfDataGrid_, both set in setViewModel.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    /// <summary>
    /// Interaction logic for VanillaFloatingLegView.xaml
    /// </summary>
    public partial class VanillaFloatingLegView : UserControl, ISetViewModel<VanillaFloatingLeg>
    {
        public VanillaFloatingLeg ViewModel_ { get; set; }
                
        public VanillaFloatingLegView()
        {
            InitializeComponent();                                
        }

        public void setViewModel(VanillaFloatingLeg leg)
        {
            ViewModel_ = leg;
            mainGrid_.DataContext = leg;
            // The list is given as items directly, so the grid shows the list object held at this
            // moment.
            cfDataGrid_.ItemsSource = ViewModel_.CashFlowList_;            
        }        
    }
}
