/*
 * Edits a list of strings in a grid inside a dialog. The caller passes the list to setArrayList,
 * and OK or Cancel set the parent window's DialogResult to true or false and then close that
 * window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    /// <summary>
    /// ArrayPropertyEditorView.xaml の相互作用ロジック
    /// </summary>
    public partial class ArrayPropertyEditorView : UserControl
    {
        public List<string> Array_ { get; set; }

        public ArrayPropertyEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid and the DataContext share this same list instance.
        /// </summary>
        public void setArrayList(List<string> array)
        {
            Array_ = array;
            this.DataContext = Array_;
            valueDataGrid_.ItemsSource = Array_;
        }

        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is headed "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
