/*
 * Code-behind for the historical calibration screen; it only loads its XAML and receives no data.
 */
using System.Windows;
using System.Windows.Controls;

using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// CIR1FParameterHistoricalCalibrationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CIR1FParameterHistoricalCalibrationView : UserControl
    {
        public CIR1FParameterHistoricalCalibrationView()
        {
            InitializeComponent();
        }
    }
}
