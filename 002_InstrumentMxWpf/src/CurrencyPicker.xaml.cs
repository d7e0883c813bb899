/*
 * A combo box listing every value of CurrencyEnum, filled once at construction.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class CurrencyPicker : ComboBox
    {
        public CurrencyPicker()
        {
            InitializeComponent();
            ItemsSource = Enum.GetValues(typeof(CurrencyEnum));
        }        
    }
}
