/*
 * Shows a FixedBond: the bond itself is bound to the main grid, and its FixedLeg_ is shown by a
 * FixedLegView placed in fixedLegGrid_. Call setViewModel after construction, since the grid and
 * child view only get data there.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class FixedBondView : UserControl, ISetViewModel<FixedBond>
    {
        public FixedBond ViewModel_ { get; set; }
        
        public FixedBondView()
        {
            InitializeComponent();                       
        }

        public void setViewModel(FixedBond fixedBond)
        {
            ViewModel_ = fixedBond;
            mainGrid_.DataContext = ViewModel_;           

            // Clearing first keeps only one leg view in the grid when setViewModel is called again
            // with another bond.
            fixedLegGrid_.Children.Clear();
            var fixedLegView = new FixedLegView();
            fixedLegView.setViewModel(ViewModel_.FixedLeg_);
            fixedLegGrid_.Children.Add(fixedLegView);            
        }
    }
}
