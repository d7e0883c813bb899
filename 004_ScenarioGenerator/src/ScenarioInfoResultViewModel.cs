/*
 * Implements IView by creating a new ScenarioInfoResultView on each call to view, keeping no state
 * between calls.
 */
using InstrumentMx;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class ScenarioInfoResultViewModel : IView
    {
        public ScenarioInfoResultViewModel()
        {
        }

        public void load_scenario_set(string scen_id, string result_id)
        {
        }

        public Control view()
        {
            ScenarioInfoResultView view_ = new ScenarioInfoResultView();

            return view_;
        }
    }
}
