/*
 * WPF control that displays a LatexExpressionCalculation's formula. setViewModel keeps the
 * calculation and copies its LatexText_ into latexFc_.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public partial class LatexExpressionCalculationView : UserControl, ISetViewModel<LatexExpressionCalculation>
    {
        public LatexExpressionCalculation VIewModel_ { get; set; }
        public LatexExpressionCalculationView()
        {
            InitializeComponent();
        }

        public void setViewModel(LatexExpressionCalculation vm)
        {
            VIewModel_ = vm;

            // A null LatexText_ leaves the control's formula as it was.
            if (vm.LatexText_ != null)
            {
                latexFc_.Formula = vm.LatexText_;
            }
        }
    }
}
