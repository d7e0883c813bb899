/*
 * Holds the scenario's calculation entries as child sections and builds their output text between
 * #CALCULATIONINFO markers. It also resolves calculation names, first against a fixed set of
 * built-in kinds and then against the user-defined children. The calculation count is not stored:
 * it is computed from the child list each time. Adding or removing a child raises a change
 * notification for the count and updates ChildCount_, so bound views stay current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class CalculationsSection : Section
    {
        public class CalculationSummaryInfo
        {
            public string Name_ { get; set; }
            public string CalcType_ { get; set; }
            public string Category_ { get; set; }
            public string Description_ { get; set; }

            public CalculationSummaryInfo()
            {

            }
        }
        /// <summary>
        /// Cache for the ICommand wrapper below, which creates it on first use.
        /// </summary>
        public RelayCommand _addCalculationSummaryCommand;

        public CalculationsSection()
            : base()
        {
            SectionName_ = "Calculations";
            Name_ = "Calculations";
            // The section starts hidden, but its child count is shown.
            Visibility_ = false;

            CalculationSummaryInfoList_ = new List<CalculationSummaryInfo>();
            AddCalculationSummaryCommand_ = new AddCalculationSummaryCommand(this);

            Image_ = App.Current.TryFindResource("calculations_section_icon") as BitmapImage; ;
            CountVisiblility_ = true;
        }

        /// <summary>
        /// Assumes the parent is a ScenarioInfo; any other parent type throws an
        /// InvalidCastException.
        /// </summary>
        public override string ScenID()
        {
            return ((ScenarioInfo)Parent_).ID_;
        }

        public override string ScenName()
        {
            return ((ScenarioInfo)Parent_).Name_;
        }

        /// <summary>
        /// The getter counts the Calculation children on each call. The setter ignores the assigned
        /// value and only raises the notification. So "CalculationNum_ += 1" just announces that
        /// the count changed, and the new count comes from the list itself.
        /// </summary>
        public int CalculationNum_
        {
            get
            {
                return get_calculations().Count;
            }

            set
            {
                RaisePropertyChanged("CalculationNum_");
            }
        }

        public List<CalculationSummaryInfo> CalculationSummaryInfoList_ { get; set; }
        public AddCalculationSummaryCommand AddCalculationSummaryCommand_ { get; set; }

        public ICommand AddCalculationSummaryCommand
        {
            get
            {
                // The lambdas read AddCalculationSummaryCommand_ on every call, so if that
                // property is replaced later, the cached wrapper uses the new command.
                return _addCalculationSummaryCommand ?? (_addCalculationSummaryCommand = new RelayCommand(param => AddCalculationSummaryCommand_.Execute(param), param => AddCalculationSummaryCommand_.CanExecute(param)));
            }
        }

        /// <summary>
        /// Each child appends its own text between the start and end markers. If a child throws,
        /// the exception is wrapped and carries the partial text built so far, which helps show
        /// where the build stopped.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("#CALCULATIONINFO");

                foreach (Section sec in SectionList_)
                {
                    sb.Append(sec.build_contents(buildError));
                }
                sb.AppendLine("#CALCULATIONINFO_END");

                return sb.ToString();
            }
            catch (Exception e)
            {
                throw new BuildContentsException(e) { BuildContents_ = sb.ToString() };
            }  
        }

        /// <summary>
        /// Children are built first, so the count is refreshed after any changes they make.
        /// </summary>
        public override void editor_build()
        {

            foreach (Section sec in SectionList_)
                sec.editor_build();

            ChildCount_ = this.CalculationNum_;
        }

        public override Control view()
        {
            CalculationsSectionView view = new CalculationsSectionView();
            view.read_calculations(this);

            return view;
        }

        /// <summary>
        /// Matching ignores case. For example, "drift" or "Drift" both give a new DriftCalculation
        /// each time. Built-in names win over a user calculation with the same name. Other names
        /// return the first matching child, or an UnknownCalculation holding the name if none
        /// matches. A null name throws on ToUpper.
        /// </summary>
        public Calculation get_calculation(string name)
        {
            string calName = name.ToUpper();
            if (calName == "VALUE") return new ValueCalculation();
            if (calName == "VALUEX1") return new ValueX1Calculation();
            if (calName == "VALUEX2") return new ValueX2Calculation();
            if (calName == "VALUEX3") return new ValueX3Calculation();
            if (calName == "EXPECTATION") return new ExpectationCalculation();
            if (calName == "STDVARIATION") return new StdVariationCalculation();
            if (calName == "DRIFT") return new DriftCalculation();
            if (calName == "SIGMA") return new SigmaCalculation();
            if (calName == "RANDOMZ") return new RandomZCalculation();
            if (calName == "RANDOMZ1") return new RandomZ1Calculation();
            if (calName == "RANDOMZ2") return new RandomZ2Calculation();
            if (calName == "RANDOMZ3") return new RandomZ3Calculation();
            if (calName == "FORWARDRATE") return new ForwardRateCalculation();
            if (calName == "FITTINGCURVE") return new DebugCalculation("FittingCurve");

            var cals = from Section n in sectionList_ where (n is Calculation && (n as Calculation).Name_.ToUpper() == name.ToUpper()) select (Calculation)n;

            var list = cals.ToList();

            if (list.Count == 0)
            {
                return new UnknownCalculation(name);
            }

            return list[0];
        }

        /// <summary>
        /// Returns a new list on each call, so callers hold a snapshot that does not follow later
        /// adds or removes.
        /// </summary>
        public List<Calculation> get_calculations()
        {
            var calculation = from Section n in sectionList_ where n is Calculation select (Calculation)n;
            return calculation.ToList();
        }

        /// <summary>
        /// The child is linked to this section as its parent. The "+= 1" only triggers the change
        /// notification, since the count is read back from the list.
        /// </summary>
        public void add_calculation(Calculation calculation)
        {
            SectionList_.Add(calculation);
            calculation.setParent(this);
            CalculationNum_ += 1;

            ChildCount_ = this.CalculationNum_;
        }

        /// <summary>
        /// The parent link set in add_calculation is left as it is.
        /// </summary>
        public void remove_calculation(Calculation calculation)
        {
            SectionList_.Remove(calculation);
            CalculationNum_ -= 1;
            ChildCount_ = this.CalculationNum_;
        }
    }
}
