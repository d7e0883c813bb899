/*
 * Shows a VanillaFloatingBond: the bond is bound to the main grid, and its FloatingLeg_ is shown
 * by a VanillaFloatingLegView in floatingLegGrid_. Data appears only after setViewModel.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class VanillaFloatingBondView : UserControl, ISetViewModel<VanillaFloatingBond>
    {
        public VanillaFloatingBond ViewModel_ { get; set; }
                
        public VanillaFloatingBondView()
        {
            InitializeComponent();                                
        }

        public void setViewModel(VanillaFloatingBond vanillaFloatingBond)
        {
            ViewModel_ = vanillaFloatingBond;
            mainGrid_.DataContext = ViewModel_;

            // Clearing first keeps a single leg view when the view is given another bond.
            floatingLegGrid_.Children.Clear();
            var floatingLegView = new VanillaFloatingLegView();
            floatingLegView.setViewModel(ViewModel_.FloatingLeg_);
            floatingLegGrid_.Children.Add(floatingLegView);
        }        
    }
}
