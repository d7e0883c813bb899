/*
 * A calculation that holds a LaTeX formula in LatexText_ and shows it in a
 * LatexExpressionCalculationView. The derived classes in this document differ only in the name
 * they pass in and their calculation type.
 */
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class LatexExpressionCalculation : Calculation
    {
        /// <summary>
        /// The one name is used for Name_, SectionName_ and CalculationName_, and LatexText_ starts
        /// as a fixed formula.
        /// </summary>
        public LatexExpressionCalculation(string name)
        {
            Name_ = name;
            SectionName_ = name;
            CalculationName_ = name;

            LatexText_ = @"f(n)=\begin{cases}n/2, & \mbox{if }n\mbox{ is even} \\3n+1, & \mbox{if }n\mbox{ is odd}\end{cases}";

        }

        public string LatexText_ { get; set; }
        public override void load_from_json(JObject json)
        {

        }
        public override CurrencyOutputArgument new_currency_output_arg()
        {
            throw new System.NotImplementedException();
        }

        public override System.Windows.Controls.Control new_view()
        {
            var view = new LatexExpressionCalculationView();
            view.setViewModel(this);
            return view;
        }


    }
}
