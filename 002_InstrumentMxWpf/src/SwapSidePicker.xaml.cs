/*
 * A combo box listing every value of SwapSideEnum, filled once at construction.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class SwapSidePicker : ComboBox
    {
        public SwapSidePicker()
        {
            InitializeComponent();
            ItemsSource = Enum.GetValues(typeof(SwapSideEnum));
        }        
    }
}
