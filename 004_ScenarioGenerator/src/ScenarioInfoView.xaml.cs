/*
 * Shows one scenario: read_scenario binds the main grid to the given ScenarioInfo and fills six
 * placeholder grids with views built by that scenario's sections, a summary view for the
 * environment and the section's own view for the others.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    /// <summary>
    /// ScenarioInfoView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ScenarioInfoView : UserControl
    {
        public ScenarioInfo ViewModel_ { get; set; }
        public ScenarioInfoView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each grid is emptied before its new view is added, so calling this again with another
        /// scenario replaces the old views instead of stacking them, and every section method is
        /// called once per call.
        /// </summary>
        public void read_scenario(ScenarioInfo scenarioInfo)
        {
            ViewModel_ = scenarioInfo;
            mainGrid_.DataContext = ViewModel_;

            enviromentGrid_.Children.Clear();
            enviromentGrid_.Children.Add(ViewModel_.enviromentSection().summary_view());

            variableGrid_.Children.Clear();
            variableGrid_.Children.Add(ViewModel_.variablesSection().view());

            processGrid_.Children.Clear();
            processGrid_.Children.Add(ViewModel_.processesSection().view());

            shocksGrid_.Children.Clear();
            shocksGrid_.Children.Add(ViewModel_.shocksSection().view());

            calculationsGrid_.Children.Clear();
            calculationsGrid_.Children.Add(ViewModel_.calculationSection().view());

            resultsGrid_.Children.Clear();
            resultsGrid_.Children.Add(ViewModel_.resultsSection().view());

        }
        
        private List<ProcessCalculationResult> Results_ { get; set; }

        private void nameDuplicateTextBox_Error(object sender, ValidationErrorEventArgs e)
        {

        }
        

    }
}
