/*
 * Provides a dialog for picking extra calculations, grouped into IR, equity, FX and volatility
 * categories, and the view model behind it. Callers first use the addCalculation overloads to make
 * categories visible and record their types. Then view() reloads every category's item list and
 * binds a new AdditionalCalculationView to the model. Picking an item in any of the four list
 * views stores it as SelectedCalculation_ and shows that item's own view in the detail panel. OK
 * and Cancel set the hosting window's DialogResult so the code that opened it can tell which was
 * pressed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// AdditionalCalculationView.xaml 에 대한 상호 작용 논리
    /// </summary>
    public partial class AdditionalCalculationView : UserControl
    {
        /// <summary>
        /// Stays null until setViewModel runs, so setSelection depends on view() or another caller
        /// having bound a model first.
        /// </summary>
        public AdditionalCalculationViewModel ViewModel_ { get; set; }

        public AdditionalCalculationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting DataContext makes the XAML bindings resolve against the given model; view()
        /// calls this only after calculation_load, so the lists are already filled when binding
        /// starts.
        /// </summary>
        public void setViewModel( AdditionalCalculationViewModel vm )
        {
            ViewModel_ = vm;
            this.DataContext = ViewModel_;
        }

        /// <summary>
        /// The control must be the direct content of a Window, because both OK and Cancel cast
        /// Parent to Window to report the result and close it.
        /// </summary>
        private void OKButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.Parent as System.Windows.Window).DialogResult = true;
            (this.Parent as System.Windows.Window).Close();
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (this.Parent as System.Windows.Window).DialogResult = false;
            (this.Parent as System.Windows.Window).Close();
        }

        /// <summary>
        /// The four SelectionChanged handlers share one pattern, each reading only its own list; a
        /// null selection, such as one left after the list is cleared, changes neither the stored
        /// choice nor the detail panel.
        /// </summary>
        private void IRListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = IRListView_.SelectedItem as AdditionalCalculationItem;

            if (selection != null)
            {
                setSelection(selection);

                // Clearing before adding keeps at most one child in the detail panel: the view of
                // the item picked most recently.
                detail_.Children.Clear();
                detail_.Children.Add(selection.view());
            }
        }

        private void EquityListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = EquityListView_.SelectedItem as AdditionalCalculationItem;

            if (selection != null)
            {
                setSelection(selection);

                detail_.Children.Clear();
                detail_.Children.Add(selection.view());
            }
        }

        private void FXListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = FXListView_.SelectedItem as AdditionalCalculationItem;

            if (selection != null)
            {
                setSelection(selection);

                detail_.Children.Clear();
                detail_.Children.Add(selection.view());
            }
        }

        private void VolListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = VolListView_.SelectedItem as AdditionalCalculationItem;

            if (selection != null)
            {
                setSelection(selection);

                detail_.Children.Clear();
                detail_.Children.Add(selection.view());
            }
        }

        /// <summary>
        /// SelectedCalculation_ is a plain auto-property, so no PropertyChanged is raised when the
        /// selection moves.
        /// </summary>
        private void setSelection( AdditionalCalculationItem selection )
        {
            ViewModel_.SelectedCalculation_ = selection;
        }

        private void AddButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }


    /// <summary>
    /// AdditionalCalculationViewModel 에 대한 요약입니다.
    /// </summary>
    public class AdditionalCalculationViewModel : IView
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check covers the case where nothing has subscribed yet.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The setter raises a change only when a different collection instance is assigned; adding
        /// to or removing from the current collection goes through ObservableCollection's own
        /// notifications instead.
        /// </summary>
        private ObservableCollection<AdditionalCalculationItem> calculationList_;
        public ObservableCollection<AdditionalCalculationItem> CalculationList_
        {
            get
            {
                return calculationList_;
            }
            set
            {
                if (calculationList_ != value)
                {
                    calculationList_ = value;
                    RaisePropertyChanged("CalculationList_");
                }
            }
        }

        /// <summary>
        /// Gives all four category classes a common calculation_load step, which the view model's
        /// own calculation_load calls in turn.
        /// </summary>
        private interface Calculation
        {
            void calculation_load();
        }


        public IRCalculation IRCalculation_ { get; set; }
        public EquityCalculation EquityCalculation_ { get; set; }
        public FXCalculation FXCalculation_ { get; set; }
        public VolCalculation VolCalculation_ { get; set; }


    
        public class IRCalculation : Calculation
        {
            /// <summary>
            /// These are the IR kinds that addCalculation can record in AvailableTypes_.
            /// </summary>
            public enum Type
            {
                ZB_P,
                ZB_R,
                ZCB_P,
                ZCB_R,
                Forward,
                Discount,
                CMT_P,
                CMT_R,
                CMS,
                ALL
            }

            /// <summary>
            /// Starts Collapsed and becomes Visible after the first addCalculation for this
            /// category; nothing shown here sets it back.
            /// </summary>
            public System.Windows.Visibility Available_ { get; set; }
            public List<Type> AvailableTypes_ { get; set; }
            public List<AdditionalCalculationItem> IRList_ { get; set; }

            public IRCalculation() 
            { 
                Available_ = System.Windows.Visibility.Collapsed;
                IRList_ = new List<AdditionalCalculationItem>();
                AvailableTypes_ = new List<Type>();
            }

            /// <summary>
            /// Only clears, so the IR list is empty after every load.
            /// </summary>
            public void calculation_load()
            {
                IRList_.Clear();
            }
        }

        public class EquityCalculation : Calculation
        {
            public enum Type
            {
                COPT,
                POPT,
                ALL
            }

            public System.Windows.Visibility Available_ { get; set; }
            public List<Type> AvailableTypes_ { get; set; }
            public List<AdditionalCalculationItem>  EquityList_ { get; set; }

            public EquityCalculation() 
            { 
                Available_ = System.Windows.Visibility.Collapsed;
                EquityList_ = new List<AdditionalCalculationItem>();
                AvailableTypes_ = new List<Type>(); 
            }

            /// <summary>
            /// The list is cleared and then one fixed item is added, so EquityList_ holds exactly
            /// one entry however many times view() reloads it.
            /// </summary>
            public void calculation_load()
            {
                EquityList_.Clear();

                EquityList_.Add(new EqOptionCalculation()
                {
                    ID_ = "FWD1Y" ,
                    Name_ = "Forward Contract 1Y"                            
                });
            }
        }

        public class FXCalculation : Calculation
        {
            public enum Type
            {
                COPT,
                POPT,
                FWD,
                ALL
            }

            public System.Windows.Visibility Available_ { get; set; }
            public List<Type> AvailableTypes_ { get; set; }
            public List<AdditionalCalculationItem> FXList_ { get; set; }

            public FXCalculation() 
            { 
                Available_ = System.Windows.Visibility.Collapsed;
                FXList_ = new List<AdditionalCalculationItem>();
                AvailableTypes_ = new List<Type>();
            }

            public void calculation_load()
            {
                FXList_.Clear();
            }
        }

        public class VolCalculation : Calculation
        {
            public enum Type
            {
                HIST,
                EWMA,
                ALL
            }

            public System.Windows.Visibility Available_ { get; set; }
            public List<Type> AvailableTypes_ { get; set; }
            public List<AdditionalCalculationItem> VolList_ { get; set; }

            public VolCalculation()
            {
                Available_ = System.Windows.Visibility.Collapsed;
                VolList_ = new List<AdditionalCalculationItem>();
                AvailableTypes_ = new List<Type>();
            }

            public void calculation_load()
            {
                VolList_.Clear();
            }
        }
 
                
        /// <summary>
        /// Each category starts hidden, with empty type and item lists.
        /// </summary>
        public AdditionalCalculationViewModel()
        {
            IRCalculation_ = new IRCalculation();
            EquityCalculation_ = new EquityCalculation();
            FXCalculation_ = new FXCalculation();
            VolCalculation_ = new VolCalculation();
        }

        /// <summary>
        /// Reloads all four categories in a fixed order; each load clears its list first, so
        /// repeated calls do not pile up items.
        /// </summary>
        public void calculation_load()
        {
            IRCalculation_.calculation_load();
            EquityCalculation_.calculation_load();
            FXCalculation_.calculation_load();
            VolCalculation_.calculation_load();
        }

        /// <summary>
        /// Every call builds a new control but shares this one model, so a selection made in one
        /// view remains in SelectedCalculation_ after that view is closed.
        /// </summary>
        public Control view()
        {
            AdditionalCalculationView view = new AdditionalCalculationView();

            calculation_load();
            view.setViewModel(this);

            return view;
        }

        /// <summary>
        /// Holds the item last picked in any of the four lists, whatever its category, and is null
        /// until the first pick.
        /// </summary>
        public AdditionalCalculationItem SelectedCalculation_ { get; set; }

        /// <summary>
        /// Each overload shows its category and appends the type to that category's list without a
        /// duplicate check, so calling it twice with ZB_P leaves two ZB_P entries.
        /// </summary>
        public void addCalculation(IRCalculation.Type type)
        {
            IRCalculation_.Available_ = System.Windows.Visibility.Visible;
            IRCalculation_.AvailableTypes_.Add(type);
        }

        public void addCalculation(EquityCalculation.Type type)
        {
            EquityCalculation_.Available_ = System.Windows.Visibility.Visible;
            EquityCalculation_.AvailableTypes_.Add(type);
        }

        public void addCalculation(FXCalculation.Type type)
        {
            FXCalculation_.Available_ = System.Windows.Visibility.Visible;
            FXCalculation_.AvailableTypes_.Add(type);
        }

        public void addCalculation(VolCalculation.Type type)
        {
            VolCalculation_.Available_ = System.Windows.Visibility.Visible;
            VolCalculation_.AvailableTypes_.Add(type);
        }

        /// <summary>
        /// Returns only the header line followed by a line break; nothing from the categories or
        /// the selection is written yet.
        /// </summary>
        public string build_contents(BuildError buildError)
        {
            System.Text.StringBuilder contents = new System.Text.StringBuilder();

            //header
            contents.AppendLine("ADDITIONALCALCULATION=");

            return contents.ToString();
        }
    }
}
