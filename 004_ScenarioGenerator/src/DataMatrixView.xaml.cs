/*
 * Shows a view model's rows in a grid with generated columns, and forwards later data loads to
 * that view model.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ScenarioGenerator
{
	public partial class DataMatrixView : UserControl
	{
		DataMatrixViewModel ViewModel_ { get; set; }

		public DataMatrixView()
		{
			this.InitializeComponent();
		}

		public void read_matrix(DataMatrixViewModel vm)
		{
			ViewModel_ = vm;
			matrixDataGrid_.ItemsSource = vm.DataRows_;

			for (int i = 0; i < vm.Columns_.Count; i++)
			{
				// Each column binds by index, so three columns get the paths [0], [1] and [2],
				// read through each row's indexer.
				matrixDataGrid_.Columns.Add(new DataGridTextColumn()
				{
					Binding = new Binding($"[{i}]"),
					Header = vm.Columns_[i].Name
				});
			}
		}

		public void read_data(string rowHeaderName, string colHeaderName, IEnumerable<DataMatrixViewModel.DataFromDB> data)
		{
			// read_matrix must run first, because ViewModel_ is only set there.
			ViewModel_.read_data(rowHeaderName, colHeaderName, data);
			MessageBox.Show("matrix data loaded.");
		}
	}
}
