/*
 * Grid view of an option data set's rows. Selecting a row makes it the data set's
 * SelectedParameterData_.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator

{
    public partial class VanillaEqIndexOptionUserDataView : UserControl
    {
        public VanillaEqIndexOptionUserData ViewModel_ { get; set; }
        public VanillaEqIndexOptionUserDataView()
        {
            InitializeComponent();
        }

        public void read_data(VanillaEqIndexOptionUserData data)
        {
            ViewModel_ = data;
            userDataGrid_.ItemsSource = data.InstIDList_;
        }

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based number, so the row at index 0 reads "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VanillaEqIndexOptionUserData.UserData userData = userDataGrid_.SelectedItem as VanillaEqIndexOptionUserData.UserData;
            // A cleared selection leaves the previous SelectedParameterData_ unchanged.
            if(userData!=null)
                ViewModel_.SelectedParameterData_ = userData;

        }
    }
}
