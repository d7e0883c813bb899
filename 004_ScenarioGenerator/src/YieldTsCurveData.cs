using System.ComponentModel;

namespace ScenarioGenerator
{
    /// <summary>
    /// One tenor row of a yield curve: Tenor_ is period text such as "1Y", Rate_ the rate, and
    /// ShockedRate_ the rate after the selected shock of a curve variable.
    /// </summary>
    public class YieldTsCurveData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected string tenor_;
        protected double rate_;
        protected double shockedRate_;

        public string Tenor_
        {
            get { return tenor_; }
            set
            {
                if (tenor_ != value)
                {
                    tenor_ = value;
                    RaisePropertyChanged("Tenor_");
                }
            }
        }

        public double Rate_
        {
            get { return rate_; }
            set
            {
                if (rate_ != value)
                {
                    rate_ = value;
                    RaisePropertyChanged("Rate_");
                }
            }
        }

        public double ShockedRate_
        {
            get { return shockedRate_; }
            set
            {
                if (shockedRate_ != value)
                {
                    shockedRate_ = value;
                    RaisePropertyChanged("ShockedRate_");
                }
            }
        }
    }
}
