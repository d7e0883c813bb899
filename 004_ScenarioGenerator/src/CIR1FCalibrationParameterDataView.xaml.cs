/*
 * Code-behind that shows one parameter data object. read_data binds it as the DataContext of
 * mainGrid_, fills four placeholder grids with each parameter's own view, and fills
 * toolResultGrid_ with the control from datagridview().
 */
using System.Windows;
using System.Windows.Controls;

using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// CIR1FCalibrationParameterDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CIR1FCalibrationParameterDataView : UserControl
    {
        public CIR1FCalibrationParameterData ViewModel_ { get; set; }
        public void read_data(CIR1FCalibrationParameterData vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;

            // Each grid is cleared first, so calling read_data again replaces the child controls
            // instead of stacking them.
            paraR0Grid_.Children.Clear();
            paraR0Grid_.Children.Add(ViewModel_.R0_.view());

            paraAlphaGrid_.Children.Clear();
            paraAlphaGrid_.Children.Add(ViewModel_.Alpha_.view());

            paraLongTermGrid_.Children.Clear();
            paraLongTermGrid_.Children.Add(ViewModel_.LongTerm_.view());

            paraSigmaGrid_.Children.Clear();
            paraSigmaGrid_.Children.Add(ViewModel_.Sigma_.view());

            toolResultGrid_.Children.Clear();
            toolResultGrid_.Children.Add(ViewModel_.datagridview());
        }

        public CIR1FCalibrationParameterDataView()
        {
            InitializeComponent();
        }
    }
}
