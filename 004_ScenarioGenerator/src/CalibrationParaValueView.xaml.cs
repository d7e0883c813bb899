/*
 * Displays one CalibrationParaValue. read_para keeps the given object and makes it the DataContext
 * of mainGrid_, so the XAML bindings read and write its properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CalibrationParaValueView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CalibrationParaValueView : UserControl
    {
        public CalibrationParaValue ViewModel_ { get; set; }

        public CalibrationParaValueView()
        {
            InitializeComponent();
        }

        public void read_para(CalibrationParaValue vm)
        {
            ViewModel_ = vm;
            // Until read_para is called, the grid has no data context and its bindings show
            // nothing.
            mainGrid_.DataContext = ViewModel_;
        }
    }
}
