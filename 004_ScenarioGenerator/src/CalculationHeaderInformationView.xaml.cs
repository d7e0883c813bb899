/*
 * A user control that shows a calculation's header fields: read_calc keeps the given calculation
 * and sets it as the main grid's data context, so the grid's bindings read from it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalculationHeaderInformationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalculationHeaderInformationView : UserControl
    {
        public Calculation ViewModel_ { get; set; }
        public CalculationHeaderInformationView()
        {
            InitializeComponent();
        }
        public void read_calc(Calculation calc) {
            ViewModel_ = calc;
            mainGrid_.DataContext = ViewModel_;
        }
    }
}
