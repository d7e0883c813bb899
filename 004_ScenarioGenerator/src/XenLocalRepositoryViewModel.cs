/*
 * View model for a local list of XenModel items. It holds XenModels_ for binding and builds its
 * view on request. It can also start a FileSystemWatcher on SystemVariable.ScenarioInputDownload_
 * that listens for newly created files. refresh_xenModels empties the list, and view() creates a
 * new view tied to this instance each time it is called.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using XenCommon;

namespace ScenarioGenerator
{
    public class XenLocalRepositoryViewModel : IView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { var temp = PropertyChanged; if (temp != null) { temp(this, new PropertyChangedEventArgs(propertyName)); } }

        private string name_;

        public XenLocalRepositoryViewModel()
        {
            XenModels_ = new ObservableCollection<XenModel>();
        }

        /// <summary>
        /// The "*.*" filter covers every file name. Path is set before EnableRaisingEvents because
        /// enabling needs a valid directory. Setting Path to a directory that does not exist throws
        /// ArgumentException.
        /// </summary>
        public void set_watcher()
        {
            FileSystemWatcher watcher = new FileSystemWatcher();
            watcher.Filter = "*.*";
            watcher.Created += new FileSystemEventHandler(watcher_FileCreated);
            watcher.Path = SystemVariable.ScenarioInputDownload_;
            watcher.EnableRaisingEvents = true;
        }

        private void watcher_FileCreated(object sender, FileSystemEventArgs e)
        {
            
        }
        public string Name_
        {
            get
            {
                return name_;
            }
            set
            {
                if(name_ != value)
                {
                    name_ = value;
                    RaisePropertyChanged("Name_");
                }
            }
        }
        public ObservableCollection<XenModel> XenModels_ { get; set; }

        /// <summary>
        /// This clears the list and does not add anything back.
        /// </summary>
        public void refresh_xenModels()
        {
            XenModels_.Clear();
        }

        /// <summary>
        /// Each call creates a separate view instance that is bound to this view model.
        /// </summary>
        public Control view()
        {
            XenLocalRepositoryView view = new XenLocalRepositoryView();
            view.setViewModel(this);
            return view;
        }
    }
}
