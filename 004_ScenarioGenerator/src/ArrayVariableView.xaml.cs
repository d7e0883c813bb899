/*
 * Code-behind for a view over an ArrayVariable: read_variable stores the given variable as
 * ViewModel_, and the grid labels each row with its one-based position.
 */
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ArrayVariableView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ArrayVariableView : UserControl
    {
        public ArrayVariableView()
        {
            InitializeComponent();
        }

        #region properties
        public ArrayVariable ViewModel_
        {
            get;
            set;
        }
        #endregion

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header is "1" and the tenth row's is
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        public void read_variable(ArrayVariable arrayVariable)
        {
            ViewModel_ = arrayVariable;
        }

        private void shockListDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var variable = shockListDataGrid_.SelectedItem;
        }
    }
}
