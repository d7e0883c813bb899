/*
 * Represents one row of an FX term-structure curve: a tenor string, its rate and a separate
 * shocked rate, each raising PropertyChanged so bound views see edits.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ScenarioGenerator
{
    public class FxTsCurveData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected string tenor_;
        public string Tenor_
        {
            get { return tenor_; }
            set
            {
                if (tenor_ != value)
                {
                    tenor_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        protected double rate_;
        public double Rate_
        {
            get { return rate_; }
            set
            {
                // Rates compare with exact double equality, so only a different value notifies;
                // NaN never equals itself, so assigning NaN notifies every time.
                if (rate_ != value)
                {
                    rate_ = value;
                    RaisePropertyChanged();
                }
            }
        }

        protected double shockedRate_;
        public double ShockedRate_
        {
            get { return shockedRate_; }
            set
            {
                if (shockedRate_ != value)
                {
                    shockedRate_ = value;
                    RaisePropertyChanged();
                }
            }
        }
    }
}
