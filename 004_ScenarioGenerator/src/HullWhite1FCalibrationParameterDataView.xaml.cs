using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace ScenarioGenerator
{
    /// <summary>
    /// HullWhite1FCalibrationParameterDataView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HullWhite1FCalibrationParameterDataView : UserControl
    {
        public HullWhite1FCalibrationParameterData ViewModel_ { get; set; }
       
        public HullWhite1FCalibrationParameterDataView()
        {
            InitializeComponent();
        }

        //뷰모델을 받아서 복사해 넣으면 다시 그리는 형태이다.
        public void read_data(HullWhite1FCalibrationParameterData vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            // Each grid is cleared before its view is added, so calling this again with another
            // view model replaces the panels rather than stacking them in the same row.
            paraAlphaGrid_.Children.Clear();
            paraAlphaGrid_.Children.Add(ViewModel_.ParaAlphaCurve_.view());
            paraSigmaGrid_.Children.Clear();
            paraSigmaGrid_.Children.Add(ViewModel_.ParaSigmaCurve_.view());

            
            //여기서 CalibrationTool를 넣는 것이 아니라.
            //CAP, SWAPTION Market Data에서 읽어두고, CalibrateCommand시 넣는 것으로 변경함.
            toolResultGrid_.Children.Clear();
            toolResultGrid_.Children.Add(ViewModel_.datagridview());
        }
    }
}
