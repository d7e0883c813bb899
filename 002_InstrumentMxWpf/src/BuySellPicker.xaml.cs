/*
 * A combo box listing every value of the BuySell enum, filled once at construction.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class BuySellPicker : ComboBox
    {
        public BuySellPicker()
        {
            InitializeComponent();
            ItemsSource = Enum.GetValues(typeof(BuySell));
        }        
    }
}
