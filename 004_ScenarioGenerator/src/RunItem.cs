/*
 * Describes one scenario run as a row for binding. The identifying values are plain
 * auto-properties that raise no notification, so a change to them after binding does not reach the
 * UI. Progress_, ScenNum_, Start_, End_ and CalcTime_ raise PropertyChanged synchronously on the
 * setter's thread, and only when the new value differs from the stored one. Assigning the same
 * value twice therefore notifies once.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;

namespace ScenarioGenerator
{
    public class RunItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { var temp = PropertyChanged; if (temp != null) { temp(this, new PropertyChangedEventArgs(propertyName)); } }


        /// <summary>
        /// These are set once when the row is created. Later changes to them are not announced to
        /// bindings.
        /// </summary>
        public int No_ { get; set; }
        public string ScenSet_ { get; set; }
        public string ScenID_ { get; set; }
        public string ResultID_ { get; set; }
        public string ShockName_ { get; set; }

        protected double progress_;
        public double Progress_ { get { return progress_; }
            set { 
                // The double comparison means that assigning NaN over a stored NaN still counts as
                // a change (NaN != NaN), so it raises the event every time.
                if(progress_ != value)
                {
                    progress_ = value;
                    RaisePropertyChanged("Progress_");
                }
            } 
        }

        protected double scenNum_;
        public double ScenNum_ { get { return scenNum_; }
            set
            {
                if (scenNum_ != value)
                {
                    scenNum_ = value;
                    RaisePropertyChanged("ScenNum_");
                }
            }
        }

        protected DateTime start_;
        public DateTime Start_
        {
            get
            {
                return start_;
            }
            set
            {
                if (start_ != value)
                {
                    start_ = value;
                    RaisePropertyChanged("Start_");
                }
            }
        }

        protected DateTime end_;
        public DateTime End_
        {
            get
            {
                return end_;
            }
            set
            {
                if (end_ != value)
                {
                    end_ = value;
                    RaisePropertyChanged("End_");
                }
            }
        }

        /// <summary>
        /// The text is stored as given. It is not derived from Start_ and End_.
        /// </summary>
        protected string calcTime_;
        public string CalcTime_
        {
            get
            {
                return calcTime_;
            }
            set
            {
                if (calcTime_ != value)
                {
                    calcTime_ = value;
                    RaisePropertyChanged("CalcTime_");
                }
            }
        }
    }
}
