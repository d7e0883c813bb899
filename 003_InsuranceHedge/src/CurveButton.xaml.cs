/*
 * A button that shows the CURVE_CD of its YieldCurve and opens an editor for it on click. The
 * click puts a clone of the curve into a YieldCurveLoader inside a 500 by 500 modal Window. The
 * button replaces its curve only when the dialog returns true, which the loader's OK button
 * produces. Cancel, or Escape through w_KeyUp, leaves the button's curve as it was.
 */
using DatabaseLayer;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace InsuranceHedge
{
    /// <summary>
    /// CurveButton.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CurveButton : Button
    {
        public string CurveID_
        {
            get; set;
        }

        YieldCurve yieldCurve_;
        public YieldCurve YieldCurve_
        {
            get
            {
                return yieldCurve_;
            }
            set
            {
                yieldCurve_ = value;
                // The setter reads value.DAO_ without a check, so assigning null throws
                // NullReferenceException.
                this.Content = yieldCurve_.DAO_.CURVE_CD; 
            }
        }
        public CurveButton()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Window w = new Window();

            YieldCurveLoader curveLoader = new YieldCurveLoader();

            // The loader gets a copy, so edits made and then cancelled never reach the curve the
            // button holds.
            curveLoader.YieldCurve_ = YieldCurve_.Clone() as YieldCurve;
            w.Content = curveLoader;
            w.Width = 500;
            w.Height = 500;

            // Escape closes the window without setting DialogResult, so ShowDialog returns false
            // and the edit is discarded.
            w.KeyUp += w_KeyUp;
            var result = w.ShowDialog();

            if (result == true)
            {
                // The result is cloned again, so the button does not share the curve object with
                // the loader.
                YieldCurve_ = curveLoader.YieldCurve_.Clone() as YieldCurve;
                this.Content = curveLoader.YieldCurve_.DAO_.CURVE_CD;
            }

        }

        private void w_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                (sender as Window).Close();
            }
        }
    }
}
