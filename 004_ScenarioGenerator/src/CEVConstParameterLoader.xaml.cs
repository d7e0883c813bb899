/*
 * Code-behind for a WPF user control that only builds its XAML in the constructor and exposes a
 * settable SelectedParameter_ of type CEVConstViewModel.Parameter.
 */
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using InsuranceHedge;


namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for CEVConstParameterLoader.xaml
    /// </summary>
    public partial class CEVConstParameterLoader : System.Windows.Controls.UserControl
    {
        public CEVConstViewModel.Parameter SelectedParameter_ { get; set; }
        public CEVConstParameterLoader()
        {
            InitializeComponent();
        }
    }
}
