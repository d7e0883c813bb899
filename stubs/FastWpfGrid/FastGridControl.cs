// Stand-in for the FastWpfGrid library (not served by any registry): the grid control that shows a
// model's cells, here as a read-only WPF DataGrid that creates only the rows and columns in view and
// asks the model for their texts. A selection is kept within the model's row and column limits.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace FastWpfGrid
{
    public class FastGridControl : DataGrid
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(IFastGridModel), typeof(FastGridControl),
                new PropertyMetadata(null, (d, e) => ((FastGridControl)d).model_changed(
                    (IFastGridModel)e.OldValue, (IFastGridModel)e.NewValue)));

        public FastGridControl()
        {
            AutoGenerateColumns = false;
            IsReadOnly = true;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            CanUserSortColumns = false;
            SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            EnableRowVirtualization = true;
            EnableColumnVirtualization = true;
            VirtualizingPanel.SetIsVirtualizing(this, true);
            VirtualizingPanel.SetVirtualizationMode(this, VirtualizationMode.Recycling);
            HeadersVisibility = DataGridHeadersVisibility.All;
            LoadingRow += (s, e) => e.Row.Header = ((Row)e.Row.Item).Header;
        }

        public IFastGridModel Model
        {
            get { return (IFastGridModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        private void model_changed(IFastGridModel oldModel, IFastGridModel newModel)
        {
            build();
        }

        private void build()
        {
            ItemsSource = null;
            Columns.Clear();
            IFastGridModel model = Model;
            if (model == null)
            {
                return;
            }
            for (int column = 0; column < model.ColumnCount; column++)
            {
                Columns.Add(new DataGridTextColumn
                {
                    Header = model.GetColumnHeaderText(column),
                    Binding = new Binding("[" + column + "]") { Mode = BindingMode.OneTime }
                });
            }
            ItemsSource = Enumerable.Range(0, model.RowCount).Select(row => new Row(model, row)).ToList();
        }

        protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e)
        {
            base.OnSelectedCellsChanged(e);
            IFastGridModel model = Model;
            if (model == null || e.AddedCells.Count == 0)
            {
                return;
            }
            List<Row> rows = SelectedCells.Select(c => c.Item).OfType<Row>().Distinct().ToList();
            List<int> columns = SelectedCells.Select(c => c.Column.DisplayIndex).Distinct().ToList();
            bool tooManyRows = model.SelectedRowCountLimit.HasValue && rows.Count > model.SelectedRowCountLimit.Value;
            bool tooManyColumns = model.SelectedColumnCountLimit.HasValue && columns.Count > model.SelectedColumnCountLimit.Value;
            if (tooManyRows || tooManyColumns)
            {
                // A selection past a limit goes back to the cells just added within it.
                foreach (DataGridCellInfo cell in e.AddedCells)
                {
                    SelectedCells.Remove(cell);
                }
            }
        }

        /// <summary>
        /// One row of the model; column c of the grid binds to this[c].
        /// </summary>
        internal class Row
        {
            private readonly IFastGridModel model_;
            private readonly int row_;

            public Row(IFastGridModel model, int row)
            {
                model_ = model;
                row_ = row;
            }

            public string Header
            {
                get { return (row_ + 1).ToString(); }
            }

            public string this[int column]
            {
                get { return model_.GetCellText(row_, column); }
            }
        }
    }
}
