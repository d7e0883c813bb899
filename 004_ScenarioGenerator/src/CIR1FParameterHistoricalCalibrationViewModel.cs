/*
 * Historical calibration view model whose view() builds a new view on each call without passing it
 * any data.
 */
using System.Security.Permissions;

namespace ScenarioGenerator
{
    public class CIR1FParameterHistoricalCalibrationViewModel : ParameterCalibrationViewModel
    {

        public override System.Windows.Controls.Control view()
        {
            CIR1FParameterHistoricalCalibrationView view = new CIR1FParameterHistoricalCalibrationView();
            return view;
        }
    }
}
