/*
 * Base for the pages of the settings dialog. Each page notifies its bindings through
 * RaisePropertyChanged and supplies its control through view(). A page may override save and load,
 * which do nothing here.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace ScenarioGenerator
{
    /// <summary>
    /// One page of the settings dialog. Name_ is what the category list shows.
    /// </summary>
    public abstract class OptionCategory : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// JsonIgnore keeps the display name out of the serialized options, so only the page's
        /// settings are written.
        /// </summary>
        [JsonIgnore]
        public string Name_ { get; set; }

        public virtual Control view()
        {
            // Pages that do not override view show the unknown-section placeholder.
            return new UnKnownSectionView();
        }

        public virtual void save()
        {
        }

        public virtual void load()
        {
        }
    }
}
