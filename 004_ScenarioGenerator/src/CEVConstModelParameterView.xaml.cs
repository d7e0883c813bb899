/*
 * Shows the rows of a CEVConstModelParameter in a grid. read_parameter stores the parameter and
 * binds the grid to its ParameterDataList_, so it must be called before any selection is handled.
 * Each row the user selects is written back as the parameter's SelectedParameterData_.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ScenarioGenerator
{
    public partial class CEVConstModelParameterView : UserControl
    {
        #region Properties

        public CEVConstModelParameter ViewModel_ { get; set; }

        #endregion

        #region Constructors

        public CEVConstModelParameterView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        public void read_parameter(CEVConstModelParameter parameter)
        {
            ViewModel_ = parameter;
            parameterDataGrid_.ItemsSource = ViewModel_.ParameterDataList_;
        }

        #endregion

        #region Events

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header reads "1", the second "2", and so
            // on.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void parameterDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CEVConstModelParameter.CEVConstModelParameterData detail = parameterDataGrid_.SelectedItem as CEVConstModelParameter.CEVConstModelParameterData;
            // SelectedItem is null when the selection is cleared, and the "as" cast also gives
            // null for any other item type; in both cases the previously selected data is kept.
            if (detail != null)
            {
                ViewModel_.SelectedParameterData_ = detail;
            }
        }

        #endregion
    }
}
