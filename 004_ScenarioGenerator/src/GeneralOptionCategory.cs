/*
 * Holds two general options as bindable properties. Each setter raises PropertyChanged only when
 * the value really changes, and view() builds a GeneralOptionCategoryView bound to this object.
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// General settings, kept in options.json: the thread count of a parallel generate and the
    /// address of the remote model repository.
    /// </summary>
    public class GeneralOptionCategory : OptionCategory
    {
        private int threadNumForParallel_;
        private string remoteRepositoryEndPoint_;

        public GeneralOptionCategory()
        {
            Name_ = "General";
            // Defaults are one thread and an endpoint formed by appending the models path to
            // SystemVariable.ServiceURL_, taken as it is when the object is constructed.
            threadNumForParallel_ = 1;
            remoteRepositoryEndPoint_ = SystemVariable.ServiceURL_ + "/api/models/";
        }

        public int ThreadNumForParallel_
        {
            get { return threadNumForParallel_; }
            set
            {
                // Assigning the same value again raises no notification, so bound controls are not
                // refreshed needlessly.
                if (threadNumForParallel_ != value)
                {
                    threadNumForParallel_ = value;
                    RaisePropertyChanged("ThreadNumForParallel_");
                }
            }
        }

        public string RemoteRepositoryEndPoint_
        {
            get { return remoteRepositoryEndPoint_; }
            set
            {
                if (remoteRepositoryEndPoint_ != value)
                {
                    remoteRepositoryEndPoint_ = value;
                    RaisePropertyChanged("RemoteRepositoryEndPoint_");
                }
            }
        }

        public override Control view()
        {
            GeneralOptionCategoryView view = new GeneralOptionCategoryView();
            view.setViewModel(this);
            return view;
        }
    }
}
