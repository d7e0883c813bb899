/*
 * Shows an OutputViewModel. setViewModel stores the view model, makes it the data context and
 * feeds its LogOutPutList_ to logsTc_, so setViewModel has to be called before the view shows any
 * logs.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// LogView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LogView : UserControl, ISetViewModel<OutputViewModel>
    {
        public OutputViewModel ViewModel_ { get; set; }

        public LogView()
        {
            this.InitializeComponent();
        }

        public void setViewModel(OutputViewModel vm)
        {
            ViewModel_ = vm;
            this.DataContext = ViewModel_;
            logsTc_.ItemsSource = ViewModel_.LogOutPutList_;
        }
    }

}
