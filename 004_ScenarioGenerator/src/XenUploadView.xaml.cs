/*
 * Upload dialog. XenUploadView binds its main grid to a XenUploadViewModel. The upload button
 * calls upload(), and cancel closes the hosting window with DialogResult false. upload creates a
 * new XenModel and checks the remote repository endpoint from the settings with Alive(). If the
 * endpoint answers, it inserts the model; either way it reports the outcome through Message_.
 * Message_ notifies on every assignment, even when the text is unchanged.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using XenCommon;

namespace ScenarioGenerator
{
    /// <summary>
    /// XenUploadView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XenUploadView : UserControl, ISetViewModel<XenUploadViewModel>
    {
        /// <summary>
        /// These static sizes are shared by every instance of the view.
        /// </summary>
        public static double Width_ = 800;
        public static double Height_ = 300;

        public XenUploadView()
        {
            this.InitializeComponent();
        }

        public XenUploadViewModel ViewModel_ { get; set; }
        public void setViewModel(XenUploadViewModel vm)
        {
            this.ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
        }

        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.upload();
        }

        /// <summary>
        /// The cast requires the control's Parent to be a Window, otherwise it throws
        /// InvalidCastException. WPF allows DialogResult only on a window opened with ShowDialog.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)Parent).DialogResult = false;
            ((Window)Parent).Close();
        }
    }


    public class XenUploadViewModel : IView, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string message_;
        public string Message_
        {
            get { return message_; }
            set
            {
                message_ = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Message_"));
                }
            }
        }

        public XenUploadViewModel()
        {

        }

        /// <summary>
        /// The method is marked async but contains no await, so the whole body, including Alive()
        /// and Insert(), runs synchronously on the calling thread. "Done." is set after Insert
        /// without checking any result from it.
        /// </summary>
        public async void upload()
        {
            XenModel model = new XenModel();
            var helper = new global::MxCommon.RestfulApiHelper<XenModel>(ScenarioGeneratorViewModel.SettingViewModel_.GeneralOptionCategory_.RemoteRepositoryEndPoint_);
            var alive = helper.Alive();
            if (alive)
            {
                helper.Insert(model);

                Message_ = "Done.";
            }
            else
            {
                Message_ = "Server Down";
            }
        }

        public Control view()
        {
            XenUploadView view = new XenUploadView();
            view.setViewModel(this);
            return view;
        }
    }
}
