/*
 * Each subclass sets its display name and then fills AssociatedCalculations_ from its own
 * constructor by calling initialize. Interest Rate lists seven calculations, Equity lists three,
 * and FX and Volatility list none. ToString returns CategoryName_, so a list that shows a category
 * shows that name.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ScenarioGenerator
{
    /// <summary>
    /// A group of calculations offered by the add-calculation dialog, like ProcessModelCategory for
    /// process models. Each category builds one instance of every calculation it lists.
    /// </summary>
    public abstract class CalculationCategory : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first. A subscriber removed between the null check
            // and the call then cannot turn the call into a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The base constructor runs before a subclass constructor body, so the list already exists
        /// when the subclass calls initialize.
        /// </summary>
        public CalculationCategory()
        {
            AssociatedCalculations_ = new List<Calculation>();
        }

        public string CategoryName_ { get; set; }

        public List<Calculation> AssociatedCalculations_ { get; set; }

        /// <summary>
        /// Appends to AssociatedCalculations_ without clearing it, so a second call lists every
        /// calculation twice.
        /// </summary>
        public abstract void initialize();

        public override string ToString()
        {
            return CategoryName_;
        }
    }

    public class IRCalcCategory : CalculationCategory
    {
        public IRCalcCategory()
        {
            CategoryName_ = "Interest Rate";
            // CategoryName_ is set before the list is filled. Each new category instance builds
            // its own new calculation objects.
            initialize();
        }

        public override void initialize()
        {
            AssociatedCalculations_.Add(new SpotRate());
            AssociatedCalculations_.Add(new ForwardRate());
            AssociatedCalculations_.Add(new DiscountFactor());
            AssociatedCalculations_.Add(new ZeroBond());
            AssociatedCalculations_.Add(new FixedBond());
            AssociatedCalculations_.Add(new FloatingBond());
            AssociatedCalculations_.Add(new VanillaSwap());
        }
    }

    public class EquityCalcCategory : CalculationCategory
    {
        public EquityCalcCategory()
        {
            CategoryName_ = "Equity";
            initialize();
        }

        public override void initialize()
        {
            AssociatedCalculations_.Add(new EqForward());
            AssociatedCalculations_.Add(new VanillaEqOption());
            AssociatedCalculations_.Add(new VanillaEqIndexOption());
        }
    }

    /// <summary>
    /// No FX calculation class exists yet, so the category is empty.
    /// </summary>
    public class FxCalcCategory : CalculationCategory
    {
        public FxCalcCategory()
        {
            CategoryName_ = "FX";
            initialize();
        }

        public override void initialize()
        {
        }
    }

    /// <summary>
    /// No volatility calculation class exists yet, so the category is empty.
    /// </summary>
    public class VolCalcCategory : CalculationCategory
    {
        public VolCalcCategory()
        {
            CategoryName_ = "Volatility";
            initialize();
        }

        public override void initialize()
        {
        }
    }
}
