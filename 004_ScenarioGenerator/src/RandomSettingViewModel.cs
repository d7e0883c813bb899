/*
 * Holds random number generator settings as change-notifying properties for a RandomSettingView to
 * bind to. The constructor copies starting values from a GenerationEnviromentTag.General, and
 * view() builds a fresh view bound to this instance. Nothing here writes edited values back to the
 * source object.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace ScenarioGenerator
{
    public class RandomSettingViewModel : IView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers PropertyChanged is null, so the check skips raising the event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private _RandomType rNDType_;
        public _RandomType RNDType_
        {
            get { return rNDType_; }
            set
            {
                // Each setter raises PropertyChanged only when the value actually changes; setting
                // RNDType_ to its current value sends no notification.
                if (rNDType_ != value)
                {
                    rNDType_ = value;
                    RaisePropertyChanged("RNDType_");
                }
            }
        }

        private int rND_Seed_;
        public int RND_Seed_
        {
            get { return rND_Seed_; }
            set
            {
                if (rND_Seed_ != value)
                {
                    rND_Seed_ = value;
                    RaisePropertyChanged("RND_Seed_");
                }
            }
        }
        private int rND_Skip_;
        public int RND_Skip_
        {
            get { return rND_Skip_; }
            set
            {
                if (rND_Skip_ != value)
                {
                    rND_Skip_ = value;
                    RaisePropertyChanged("RND_Skip_");
                }
            }
        }

        /// <summary>
        /// Kept as a string; RandomSettingView converts it into the sub-type enum that matches
        /// RNDType_.
        /// </summary>
        private string rND_SubType_;
        public string RND_SubType_
        {
            get { return rND_SubType_; }
            set
            {
                if (rND_SubType_ != value)
                {
                    rND_SubType_ = value;
                    RaisePropertyChanged("RND_SubType_");
                }
            }
        }

        private bool momentMatch_;
        public bool MomentMatch_
        {
            get { return momentMatch_; }
            set
            {
                if (momentMatch_ != value)
                {
                    momentMatch_ = value;
                    RaisePropertyChanged("MomentMatch_");
                }
            }
        }

        /// <summary>
        /// Assigns the backing fields instead of the properties, so construction raises no
        /// PropertyChanged events.
        /// </summary>
        public RandomSettingViewModel(GenerationEnviromentTag.General general)
        {
            rNDType_ = general.RNDType_;
            rND_Seed_ = general.RND_Seed_;
            rND_Skip_ = general.RND_Skip_;
            rND_SubType_ = general.RND_SubType_;
            momentMatch_ = general.MomentMatch_;
        }

        /// <summary>
        /// Each call creates a new view, so two calls give two views that share this one view
        /// model.
        /// </summary>
        public Control view()
        {
            RandomSettingView view = new RandomSettingView();
            view.setViewModel(this);
            return view;
        }
    }
}
