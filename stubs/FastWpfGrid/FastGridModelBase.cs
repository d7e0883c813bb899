// Stand-in for the FastWpfGrid library (not served by any registry): the base of the grid models,
// a table of cell texts that a model describes by overriding its counts and texts. It names no WPF
// type, so a model runs where WPF does not.
namespace FastWpfGrid
{
    public interface IFastGridModel
    {
        int ColumnCount { get; }
        int RowCount { get; }
        string GetCellText(int row, int column);
        string GetColumnHeaderText(int column);
        int? SelectedRowCountLimit { get; }
        int? SelectedColumnCountLimit { get; }
    }

    public abstract class FastGridModelBase : IFastGridModel
    {
        public virtual int ColumnCount
        {
            get { return 0; }
        }

        public virtual int RowCount
        {
            get { return 0; }
        }

        public virtual string GetCellText(int row, int column)
        {
            return "";
        }

        public virtual string GetColumnHeaderText(int column)
        {
            return column.ToString();
        }

        /// <summary>
        /// The most rows (columns) a selection may span; null for no limit.
        /// </summary>
        public virtual int? SelectedRowCountLimit
        {
            get { return null; }
        }

        public virtual int? SelectedColumnCountLimit
        {
            get { return null; }
        }
    }
}
