/*
 * Presents a CorrelationMarketData as two grids: one listing its reference dates, and one showing
 * the correlation matrix for the selected date. read_marketdata must come first; it binds the main
 * grid to the shared CorrData_ and the date grid to the date list. Selecting a date reloads
 * CorrData_ for that date and then rebuilds the matrix columns, because the factor count and names
 * can differ from one date to another.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ScenarioGenerator
{    
    public partial class CorrelationMarketDataView : UserControl
    {
         #region Properties

        public CorrelationMarketData ViewModel_ { get; set; }

        #endregion

        #region Constructors

        public CorrelationMarketDataView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        public void read_marketdata(CorrelationMarketData marketdata)
        {
            ViewModel_ = marketdata;
            mainGrid_.DataContext = ViewModel_.CorrData_;
            dateDataGrid_.ItemsSource = marketdata.RefDateList_;
        }


        #endregion

        #region Events

        private void tsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        private void dateDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The "as" cast unboxes the selected date, or gives null when nothing is selected.
            System.DateTime? selectedDate = dateDataGrid_.SelectedItem as System.DateTime?;
            if (selectedDate != null)
            {
                ViewModel_.load_date((DateTime)selectedDate);
                // The columns are rebuilt only after the date is loaded, because they are built
                // from the newly loaded matrix.
                refreshCorrelationDataGrid();
            }
        }

        public void refreshCorrelationDataGrid()
        {
            // One column is built per row, so the grid assumes a square matrix. Each header is the
            // column name from the first row, and each cell binds to Data_[i].Value_ of that row.
            // An empty matrix leaves the grid with no columns.
            correlationDataGrid_.Columns.Clear();
            for (int i = 0; i < ViewModel_.CorrData_.Matrix_.Count; i++)
            {
                correlationDataGrid_.Columns.Add(new DataGridTextColumn
                {
                    Header = ViewModel_.CorrData_.Matrix_[0].Data_[i].Second_,
                    Binding = new Binding("Data_[" + i + "].Value_"),
                    Width = 60
                });
            }
        }
    }
}
