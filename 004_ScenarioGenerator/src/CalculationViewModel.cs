/*
 * Holds the calculation picker's state: a source list of the predefined calculations followed by
 * section calculations whose type is allowed, and a selected list that build_contents writes out
 * as one CALCULATION line. CalculationsSection_ and AvailableTypes_ must be set before
 * refresh_calculaion runs, because it reads both. view creates the control and binds it to this
 * instance. Add and remove compare calculations by Name_, so no two selected entries share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;
namespace ScenarioGenerator
{
    public class CalculationViewModel : IView
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public CalculationsSection CalculationsSection_ { get; set; }
        public List<Calculation> PredefindedCalculation_ { get; set; }
        public CalculationViewModel()
        {
            PredefindedCalculation_ = new List<Calculation>();
            SourceCalculations_ = new ObservableCollection<Calculation>();
            SelectedCalculations_ = new ObservableCollection<Calculation>();
        }
        public void refresh_calculaion()
        {
            // Clearing and refilling keeps the same collection instance, so any list already bound
            // to SourceCalculations_ sees the new contents.
            sourceCalculations_.Clear();
            foreach (Calculation calc in PredefindedCalculation_)
            {
                sourceCalculations_.Add(calc);
            }
            List<Calculation> calcList = CalculationsSection_.get_calculations();
            foreach (Calculation calc in calcList)
            {
                // A calculation is added once for each matching entry, so a type listed twice in
                // AvailableTypes_ makes that calculation appear twice.
                foreach (Calculation.CalcType type in AvailableTypes_)
                {
                    if (calc.Calc_Type_ == type)
                    {
                        sourceCalculations_.Add(calc);
                    }
                }
            }
        }
        private ObservableCollection<Calculation> sourceCalculations_;
        public ObservableCollection<Calculation> SourceCalculations_
        {
            get { return sourceCalculations_; }
            set
            {
                if (sourceCalculations_ != value)
                {
                    sourceCalculations_ = value;
                    RaisePropertyChanged("SourceCalculations_");
                }
            }
        }

        private ObservableCollection<Calculation> selectedCalculations_;
        public ObservableCollection<Calculation> SelectedCalculations_
        {
            get { return selectedCalculations_; }
            set
            {
                if (selectedCalculations_ != value)
                {
                    selectedCalculations_ = value;
                    RaisePropertyChanged("SelectedCalculations_");
                }
            }
        }

        public Control view()
        {
            CalculationView view = new CalculationView();
            view.read_calculations(this);
            return view;
        }
        /// <summary>
        /// Names are upper-cased and each one ends with a bar. For example, selected names cms and
        /// zcb give CALCULATION=CMS|ZCB|; and then a line break. An empty selection gives
        /// CALCULATION=;.
        /// </summary>
        public String build_contents(BuildError buildError)
        {
            StringBuilder buff = new StringBuilder();
            // calculation
            buff.Append("CALCULATION=");
            // SelectedCalculations_
            foreach (Calculation calc in SelectedCalculations_)
            {
                buff.Append(calc.Name_.ToUpper() + "|");
            }
            buff.AppendLine(";");
            return buff.ToString();
        }
        /// <summary>
        /// A calculation whose Name_ is already selected is ignored, so the list holds at most one
        /// entry per name.
        /// </summary>
        public void addCalculation(Calculation c)
        {
            Calculation selected = SelectedCalculations_.FirstOrDefault(x => x.Name_ == c.Name_);
            if (selected == null)
                this.selectedCalculations_.Add(c);
        }
        /// <summary>
        /// Matching is by Name_, so the entry removed may be a different instance from c. Only the
        /// first match is removed, and a missing name changes nothing.
        /// </summary>
        public void removeCalculation(Calculation c)
        {
            Calculation selected = SelectedCalculations_.FirstOrDefault(v => v.Name_ == c.Name_);
            if (selected != null)
                this.selectedCalculations_.Remove(selected);
        }
        public void removeCalculation(String calc_name)
        {
            Calculation selected = SelectedCalculations_.FirstOrDefault(v => v.Name_ == calc_name);
            if (selected != null)
                this.selectedCalculations_.Remove(selected);
        }
        /// <summary>
        /// Decides which section calculations refresh_calculaion lets into the source list;
        /// predefined calculations are added whatever their type.
        /// </summary>
        public List<Calculation.CalcType> AvailableTypes_ { get; set; }
    }
}
