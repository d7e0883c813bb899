/*
 * A combo box listing every value of DaycounterEnum, set as its items when the control is
 * constructed, after the XAML is loaded.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    /// <summary>
    /// Interaction logic for DaycounterPicker.xaml
    /// </summary>
    public partial class DaycounterPicker : ComboBox
    {
        public DaycounterPicker()
        {
            InitializeComponent();
            ItemsSource = Enum.GetValues(typeof(DaycounterEnum));
        }        
    }
}
