/*
 * One row of a vol term structure: a tenor string, a rate and a shocked rate. Each setter raises
 * PropertyChanged only when the new value differs from the stored one, so bound views refresh on
 * real edits, and assigning the same value again does nothing.
 */
using System.ComponentModel;

namespace ScenarioGenerator
{
    public class VolTsCurveData : INotifyPropertyChanged
    {
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
	        PropertyChangedEventHandler handler = this.PropertyChanged;
	        if (handler != null)
	        {
		        handler(this, new PropertyChangedEventArgs(propertyName));	
	        }
        }
        #endregion

        #region PropertyMember
        protected string tenor_;
        protected double rate_;
        /// <summary>
        /// Among VolTsCurve's loaders, only setCurveData carries this value over; the others leave
        /// it at its default of 0.
        /// </summary>
        protected double shockedRate_;
        #endregion

        #region Properties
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
                // With doubles, NaN != NaN is true, so assigning NaN raises PropertyChanged every
                // time.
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

        #endregion
    }
}
