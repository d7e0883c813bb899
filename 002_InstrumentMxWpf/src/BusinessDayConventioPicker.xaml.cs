/*
 * A combo box listing every value of the BusinessDayConvention enum, filled once when the control
 * is constructed.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Controls;
using QLNet;

namespace InstrumentMxWpf
{   
    public partial class BusinessDayConventioPicker : ComboBox
    {
        public BusinessDayConventioPicker()
        {
            InitializeComponent();
            ItemsSource = Enum.GetValues(typeof(BusinessDayConvention));
        }
    }
}
