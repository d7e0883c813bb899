/*
 * Hosts a user-data file picker inside a dialog window. read_parameter binds the window's main
 * grid to the view model and places the detail control produced by its FileUserData_ in the detail
 * area. Each file the user selects in the list is loaded into that same FileUserData_ object in
 * place, and the detail control is not rebuilt. The OK and Cancel buttons set the window's dialog
 * result and close it.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ScenarioGenerator
{
    /// <summary>
    /// FileUserDataVIew.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FileUserDataView : UserControl
    {
        #region Properties

        public FileUserDataViewModel ViewModel_ { get; set; }

        #endregion

        #region Constructors

        public FileUserDataView()
        {
            this.InitializeComponent();

            
        }

        #endregion

        #region Methods

        public void read_parameter(FileUserDataViewModel vm)
        {
            ViewModel_ = vm;

            mainGrid_.DataContext = ViewModel_;

            // Clearing first ensures that only one detail control is shown when read_parameter is
            // called more than once.
            parameterDetailGrid_.Children.Clear();

            parameterDetailGrid_.Children.Add(ViewModel_.FileUserData_.view());
        }

        #endregion

        #region Events
        private void parameterListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FileUserDataViewModel.UserData userdata = parameterListView_.SelectedItem as FileUserDataViewModel.UserData;
            // A cleared selection, or an item of another type, loads nothing.
            if (userdata == null)
                return;

            ViewModel_.FileUserData_.load_parameter_from_file(userdata.FileInfo_);
        }
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Window).DialogResult = true;

            (Parent as Window).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Window).DialogResult = false;

            (Parent as Window).Close();
        }
        #endregion

        private void refreshButton_Click(object sender, RoutedEventArgs e)
        {
        }

    }   
}
