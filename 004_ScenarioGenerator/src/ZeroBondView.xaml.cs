/*
 * Code-behind for the control that ZeroBond.view returns; read_calc stores the calculation in
 * ViewModel_ by reference.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class ZeroBondVIew : UserControl
    {
        public ZeroBond ViewModel_ { get; set; }

        public ZeroBondVIew()
        {
            InitializeComponent();
        }

        public void read_calc(ZeroBond zeroBond)
        {
            ViewModel_ = zeroBond;
        }
    }
}
