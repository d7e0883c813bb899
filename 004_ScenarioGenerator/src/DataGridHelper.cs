/*
 * Finds a live cell container in a WPF DataGrid, whose rows and cells may not exist until they are
 * laid out or scrolled into view. Each level (row, then cells presenter, then cell) is tried
 * directly, then retried once after forcing its creation. The method returns null at the first
 * level that still yields nothing.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ScenarioGenerator
{
    public static class DataGridHelper
    {
        /// <summary>
        /// The cell at (row, column) of a data grid, brought into view so its container exists;
        /// null when the row or column is out of range.
        /// </summary>
        public static DataGridCell GetCellByIndices(DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGrid.Items.Count || columnIndex < 0 || columnIndex >= dataGrid.Columns.Count)
                return null;

            // ContainerFromIndex gives null for a row whose container has not been generated, such
            // as one scrolled off under virtualization.
            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            if (row == null)
            {
                // The layout is updated and the row is scrolled into view so the generator creates
                // its container, then the lookup is repeated once.
                dataGrid.UpdateLayout();
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                row = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            }
            if (row == null)
                return null;

            DataGridCellsPresenter presenter = row.FindVisualChild<DataGridCellsPresenter>();
            if (presenter == null)
            {
                // A row whose template has not been applied has no cells presenter in its visual
                // tree yet.
                row.ApplyTemplate();
                presenter = row.FindVisualChild<DataGridCellsPresenter>();
            }
            if (presenter == null)
                return null;

            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            if (cell == null)
            {
                // Scrolling to the row and column brings a virtualized cell into being before the
                // second lookup.
                dataGrid.ScrollIntoView(row, dataGrid.Columns[columnIndex]);
                cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            }
            return cell;
        }
    }
}
