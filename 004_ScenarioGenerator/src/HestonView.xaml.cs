/*
 * Displays a HestonViewModel by placing the views from its X0_, V0_, Rho_, Long_Variance_, Kapa_,
 * VolOfVol_, curve and calculation parts into matching placeholder grids. It attaches no change
 * handlers, so this control never redraws anything itself when a parameter is edited.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// HestonView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HestonView : UserControl
    {
        public HestonViewModel ViewModel_ { get; set; }

        public HestonView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ViewModel_ is set first because mainGrid_'s DataContext and the info view both come from
        /// it. Each grid is then cleared before its child is added, so calling this again replaces
        /// the views rather than accumulating them.
        /// </summary>
        public void read_model(HestonViewModel model)
        {
            ViewModel_ = model;
            mainGrid_.DataContext = ViewModel_;                        

            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(model.X0_.view());

            v0Grid_.Children.Clear();
            v0Grid_.Children.Add(model.V0_.view());

            rhoGrid_.Children.Clear();
            rhoGrid_.Children.Add(model.Rho_.view());

            longvarianceGrid_.Children.Clear();
            longvarianceGrid_.Children.Add(model.Long_Variance_.view());

            kapaGrid_.Children.Clear();
            kapaGrid_.Children.Add(model.Kapa_.view());

            volofvolGrid_.Children.Clear();
            volofvolGrid_.Children.Add(model.VolOfVol_.view());

            rfCurveGrid_.Children.Clear();
            rfCurveGrid_.Children.Add(model.RfCurve_.view());

            divCurveGrid_.Children.Clear();
            divCurveGrid_.Children.Add(model.DivCurve_.view());
            
            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }
    }
}
