/*
 * Base view model for interest-rate parameter calibration. It holds cap and swaption market-data
 * calibration view models and builds an IRParameterCalibrationView that is filled from this
 * instance.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public abstract class IRParameterCalibrationViewModel : ParameterCalibrationViewModel
    {
        public enum CalibrationToolEnum
        {
            Cap,
            Swaption
        };

        public CapMarketDataCalibrationViewModel CapMarketDataCalibrationViewModel_
        {
            get;set;
        }
        public SwaptionMarketDataCalibrationViewModel SwaptionMarketDataCalibrationViewModel_
        {
            get; set;
        }

        public override Control view()
        {
            var view = new IRParameterCalibrationView();
            // The view reads this model's settings once, here, so the model should be set up
            // before view is called.
            view.read_parameter(this);
            return view;
        }
    }
}
