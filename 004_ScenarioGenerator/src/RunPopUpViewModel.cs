using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// The generate dialog: every scenario of the set with a tick, all ticked at first.
    /// </summary>
    public class RunPopUpViewModel : IView
    {
        /// <summary>
        /// One row per scenario, matched by name.
        /// </summary>
        public class ScenarioGenInfo
        {
            public bool IsSelected_ { get; set; }
            public string ScenName_ { get; set; }
        }

        public RunPopUpViewModel(ScenarioGeneratorViewModel ancestor)
        {
            Ancestor_ = ancestor;
            ScenarioGenInfoList_ = new ObservableCollection<ScenarioGenInfo>();
            // The rows are built once from the scenarios present now; a scenario added later does
            // not appear in this dialog.
            foreach (ScenarioInfo scen in ancestor.ScenarioInfoList_)
            {
                // Every scenario starts ticked.
                ScenarioGenInfoList_.Add(new ScenarioGenInfo() { IsSelected_ = true, ScenName_ = scen.Name_ });
            }
        }

        public ScenarioGeneratorViewModel Ancestor_ { get; set; }

        public ObservableCollection<ScenarioGenInfo> ScenarioGenInfoList_ { get; set; }

        /// <summary>
        /// Each call builds a new view over this same view model.
        /// </summary>
        public Control view()
        {
            RunPopUpView view = new RunPopUpView();
            view.read_vm(this);
            return view;
        }
    }
}
