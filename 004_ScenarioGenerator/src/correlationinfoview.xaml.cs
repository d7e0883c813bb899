/*
 * Shows a correlation matrix in a data grid and lets the user edit it or replace it from loaded
 * user data. read_correlation must run before the control loads, because the grid columns and the
 * Loaded handler both read ViewModel_. The grid gets one text column per matrix row, each bound to
 * that position's Value_. Cell edits are parsed and written back into the matrix, and diagonal
 * cells are disabled once the control loads.
 */
using InstrumentMx;
using System;
using System.Windows;
using System.Windows.Media;
using MahApps.Metro.Controls;
using System.Windows.Controls;
namespace ScenarioGenerator
{
    public partial class CorrelationInfoView : UserControl
    {
        #region Data Members
        public CorrelationInfo ViewModel_ { set; get; }
        #endregion

        #region Constructions
        public CorrelationInfoView()
        {
            InitializeComponent();
        }
        #endregion

        #region methods
        public void read_correlation(CorrelationInfo correlationInfo)
        {
            ViewModel_ = correlationInfo;
            // Bindings in mainGrid_ resolve against the new correlation object, so the columns are
            // rebuilt right after.
            this.mainGrid_.DataContext = ViewModel_;

            refreshCorrelationDataGrid();
        }
        public void refreshCorrelationDataGrid()
        {
            correlationDataGrid_.Columns.Clear();

            // Builds one column per matrix row, so row 0 must hold at least Matrix_.Count entries.
            // For a 3×3 matrix, the columns bind to Data_[0], Data_[1] and Data_[2] and take their
            // headers from row 0's Second_ names.
            for( int i=0; i<ViewModel_.CorrData_.Matrix_.Count;i++)
            {
                correlationDataGrid_.Columns.Add(
                    new System.Windows.Controls.DataGridTextColumn
                    {
                        Header = ViewModel_.CorrData_.Matrix_[0].Data_[i].Second_,
                        Binding = new System.Windows.Data.Binding("Data_["+ i + "].Value_"),
                        Width = 100
                    }
                    );
            }
        }
        #endregion
        #region Event Handler
        private void CorrelationLoadButton_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow newWindow = new MetroWindow();
            newWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            newWindow.Title = "Correlation Load";
            newWindow.BorderBrush = Brushes.SkyBlue;
            newWindow.BorderThickness = new Thickness(1);



            newWindow.Width = 600;
            newWindow.Height = 400;
            newWindow.ResizeMode = ResizeMode.NoResize;

            // selectedUserData is filled by the dialog's view model and read only after the dialog
            // returns true.
            var selectedUserData = new CorrelationMarketData();
            var userDataListViewModel = new FileUserDataViewModel(selectedUserData);

            userDataListViewModel.file_userdatalist_load();

            newWindow.Content = userDataListViewModel.view();

            WindowEffectHelper.popup_effect(Application.Current.MainWindow);
            WindowPositionHelper.center_position(Application.Current.MainWindow, newWindow);

            var dialogResult = newWindow.ShowDialog();

            if (dialogResult == true)
            {
                ViewModel_.set_from_marketuserdata(selectedUserData.CorrData_);
            }

            // Clears the main-window effect whether the dialog was accepted or cancelled.
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }
        private void correlationDataGrid__CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            DataGridRow row = e.Row;
            DataGridColumn col = e.Column;

            

            int i = ((DataGrid)sender).ItemContainerGenerator.IndexFromContainer(row);
            int j = col.DisplayIndex;

            TextBox t = e.EditingElement as TextBox;
            double value;
            // Text that does not parse as a double leaves the matrix unchanged.
            if (t != null && double.TryParse(t.Text, out value))
            {
                ViewModel_.CorrData_.Matrix_[j].Data_[i].Value_ = value;
            }

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            for( int i=0; i<ViewModel_.CorrData_.Matrix_.Count; i++)
            {
                // Disables cell (i,i) for each i, so the diagonal cannot be edited.
                DataGridHelper.GetCellByIndices(correlationDataGrid_, i, i).IsEnabled = false;
            }
        }
        #endregion
    }
}
