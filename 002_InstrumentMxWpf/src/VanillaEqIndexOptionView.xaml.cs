/*
 * Shows a VanillaEqIndexOption by binding it to the main grid; it has no child leg views, unlike
 * the bond and swap views.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;
using QLNet;

namespace InstrumentMxWpf
{
    public partial class VanillaEqIndexOptionView : UserControl, ISetViewModel<VanillaEqIndexOption>
    {    
        public VanillaEqIndexOption ViewModel_ { get; set; }
                
        public VanillaEqIndexOptionView()
        {
            InitializeComponent();                                           
        }

        public void setViewModel(VanillaEqIndexOption vanillaEqIndexOption)
        {            
            ViewModel_ = vanillaEqIndexOption;
            // Everything shown comes from this DataContext, so the view stays empty until
            // setViewModel runs.
            mainGrid_.DataContext = ViewModel_;                  
        }
    }
}
