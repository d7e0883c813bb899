/*
 * A WPF control that lists an instrument result's additional results, with itself set as the group
 * box's data context.
 */
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_ResultView : UserControl
    {
        public QL_ResultView()
        {
            InitializeComponent();
        }

        public void set_result(QL_Instrument.Results results)
        {
            resultGroupBox_.DataContext = this;

            additionalResultsListView_.ItemsSource = results.AdditionalResults_;
        }

    }
}
