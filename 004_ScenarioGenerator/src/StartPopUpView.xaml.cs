using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace ScenarioGenerator
{
    /// <summary>
    /// The start dialog: a new set from the template, a set file, one of the recent sets, or the
    /// set of the last session. The choice goes into the view model's Status_ and
    /// SelectedFileInfo_, and the host window closes with DialogResult true.
    /// </summary>
    public partial class StartPopUpView : UserControl
    {
        public static double Width_ = 420;
        public static double Height_ = 360;

        public StartPopUpViewModel ViewModel_ { get; set; }

        public StartPopUpView()
        {
            InitializeComponent();
        }

        public void read_vm(StartPopUpViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            recentListView_.ItemsSource = ViewModel_.RecentScenarioInfoList_;
            lastBtn_.IsEnabled = ViewModel_.check_lastXensFile();
        }

        private void close(StartPopUpViewModel._Status status)
        {
            ViewModel_.Status_ = status;
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ViewModel_.make_new_xens();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "New Set");
                return;
            }
            close(StartPopUpViewModel._Status.New);
        }

        private void OpenButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "Scenario Set (*.xens)|*.xens";
            od.InitialDirectory = SystemVariable.ScenarioInputPath_;
            if (od.ShowDialog() == true)
            {
                ViewModel_.SelectedFileInfo_ = new RecentScenarioInfo() { FileInfo_ = new FileInfo(od.FileName) };
                close(StartPopUpViewModel._Status.Open);
            }
        }

        private void LastButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.SelectedFileInfo_ = new RecentScenarioInfo() { FileInfo_ = new FileInfo(SystemVariable.LastXensFile_) };
            close(StartPopUpViewModel._Status.Last);
        }

        private void RecentButton_Click(object sender, RoutedEventArgs e)
        {
            RecentScenarioInfo selected = recentListView_.SelectedItem as RecentScenarioInfo;
            if (selected == null)
                return;
            ViewModel_.SelectedFileInfo_ = selected;
            close(StartPopUpViewModel._Status.Recent);
        }

        private void recentListView__MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RecentButton_Click(sender, e);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
