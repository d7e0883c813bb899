using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ScenarioGenerator
{
    /// <summary>
    /// One strike row of a volatility surface: Volatilities_[i] is the volatility at the
    /// surface's i-th tenor. Values_ is the same list, under the name the cap market-data grid
    /// binds.
    /// </summary>
    public class VolTsSurfaceData : INotifyPropertyChanged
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

        private double strike_;

        public VolTsSurfaceData()
        {
            Volatilities_ = new ObservableCollection<double>();
        }

        public double Strike_
        {
            get { return strike_; }
            set
            {
                if (strike_ != value)
                {
                    strike_ = value;
                    RaisePropertyChanged("Strike_");
                }
            }
        }

        public ObservableCollection<double> Volatilities_ { get; set; }

        public ObservableCollection<double> Values_
        {
            get { return Volatilities_; }
        }
    }
}
