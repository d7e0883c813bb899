/*
 * A combo box listing every value of FrequencyEnum, filled once at construction.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class FrequencyPicker : ComboBox
    {
        public FrequencyPicker()
        {
            InitializeComponent();
            ItemsSource = Enum.GetValues(typeof(FrequencyEnum));
        }        
    }
}
