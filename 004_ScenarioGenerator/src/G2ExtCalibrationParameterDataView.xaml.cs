/*
 * Displays a G2Ext calibration parameter data object. read_data keeps the object, binds the main
 * grid to it, and then fills each host grid with a view built from one of Alpha1_, Sigma1_,
 * Alpha2_, Sigma2_ and Corr_, plus a data grid of tool results.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// G2ExtCalibrationParameterDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class G2ExtCalibrationParameterDataView : UserControl
    {
        public G2ExtCalibrationParameterData ViewModel_ { get; set; }
        public G2ExtCalibrationParameterDataView()
        {
            InitializeComponent();
        }

        public void read_data(G2ExtCalibrationParameterData vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;

            // Each host grid is cleared before its child is added, so a second read_data call
            // replaces the earlier view instead of stacking a second one.
            paraAlpha1Grid_.Children.Clear();
            paraAlpha1Grid_.Children.Add(ViewModel_.Alpha1_.view());
            paraSigma1Grid_.Children.Clear();
            paraSigma1Grid_.Children.Add(ViewModel_.Sigma1_.view());

            paraAlpha2Grid_.Children.Clear();
            paraAlpha2Grid_.Children.Add(ViewModel_.Alpha2_.view());
            paraSigma2Grid_.Children.Clear();
            paraSigma2Grid_.Children.Add(ViewModel_.Sigma2_.view());


            paraCorrGrid_.Children.Clear();
            paraCorrGrid_.Children.Add(ViewModel_.Corr_.view());

            toolResultGrid_.Children.Clear();
            toolResultGrid_.Children.Add(ViewModel_.datagridview());
        }
    }
}
