/*
 * Shows the result list in a grid bound to a view model, and reports progress or errors in the
 * status label instead of letting exceptions escape. At startup it loads the settings first and
 * then the local results. The toolbar handlers can change the repository folder, reload the
 * results, or delete the selected results. Double-clicking a row opens that result's detail view
 * in its own window. The repository path lives in the static MainViewModel.Settings_, so every
 * handler here reads and writes the same value.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Collections;

namespace DorteVia
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainViewModel ViewModel_ { get; set; }
        public MainWindow()
        {
            InitializeComponent();
            Initialize();
        }
        private void Initialize()
        {
            ViewModel_ = new MainViewModel();
            mainGrid_.DataContext = ViewModel_;
            resultDataGrid_.ItemsSource = ViewModel_.XenResultList_;
            // The sort uses a nested property path, so the most recently updated results come
            // first.
            resultDataGrid_.Items.SortDescriptions.Add(
                new System.ComponentModel.SortDescription(
                    "ResultSummaryInfo_.UpdatedTime_", System.ComponentModel.ListSortDirection.Descending));

            try
            {
                // Settings must load before the title is built, because the title reads
                // RepositoryPath_.
                ViewModel_.load_setting();
                data_refresh();
                this.Title = "DorteVia - " + MainViewModel.Settings_.RepositoryPath_;
            }
            catch(Exception ex)
            {
                status_.Content = ex.Message;
            }
        }

        private void data_refresh()
        {
            try
            {
                ViewModel_.load_localresult();
                status_.Content 
                    = ViewModel_.XenResultList_.Count + " results are loaded - " 
                    + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
            }
            catch(Exception)
            {
                // The exception detail is dropped here, while Initialize shows the message.
                status_.Content = "data refresh error";
            }
        }
        
        private void resultDataGrid__PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ScenarioInfoResult result = resultDataGrid_.SelectedItem as ScenarioInfoResult;
            if ( result != null)
            {
                MetroWindow newScreen = new MetroWindow();
                newScreen.Title = result.ScenarioSetName_ + " - " + result.ScenarioID_ + " - " + result.ResultID_;
                newScreen.Width = 900;
                newScreen.Height = 700;
                newScreen.BorderBrush = System.Windows.Media.Brushes.Gray;
                newScreen.BorderThickness = new Thickness(1);
                newScreen.TitleCharacterCasing = System.Windows.Controls.CharacterCasing.Normal;
                // The row's view is cast with as and given a margin before it becomes the new
                // window's content.
                ScenarioInfoResultView v = result.view() as ScenarioInfoResultView;
                v.Margin = new Thickness(5);
                newScreen.Content = v;
                newScreen.Show();
                // The event is only marked handled when a result row was selected.
                e.Handled = true;
            }
        }

        private void RepositoryButton_Click(object sender, RoutedEventArgs e)
        {
            WPFFolderBrowser.WPFFolderBrowserDialog dlg = new WPFFolderBrowser.WPFFolderBrowserDialog();
            dlg.InitialDirectory = MainViewModel.Settings_.RepositoryPath_;
            if (dlg.ShowDialog(this) == true)
            {
                try
                {
                    // The new path is stored before the refresh. data_refresh catches its own
                    // errors, so the title and saved settings change even when loading fails.
                    MainViewModel.Settings_.RepositoryPath_ = dlg.FileName;
                    data_refresh();
                    this.Title = "DorteVia - " + dlg.FileName;
                    ViewModel_.save_settings();
                }
                catch (Exception ex)
                {
                    status_.Content = ex.Message;
                }
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            data_refresh();
        }

        private void DeleteSelectionButton_Click(object sender, RoutedEventArgs e)
        {
            IList selects = resultDataGrid_.SelectedItems;
            // The count is taken before any removal, so the status reports how many items were
            // selected at click time.
            int targetcnt = selects.Count;

            // This branch does not return, so with nothing selected the loop removes nothing and
            // the status reads "0 deleted".
            if ( targetcnt == 0)
            {
                System.Windows.MessageBox.Show("select result");
            }

            // The loop walks backwards so RemoveAt(i) never shifts an index not yet visited. For
            // example, removing index 3 of 5 leaves indices 0 to 2 unchanged.
            for (int i = ViewModel_.XenResultList_.Count - 1; 0 <= i; --i)
            {
                if ( selects.Contains( ViewModel_.XenResultList_[i] ) )
                {
                    ViewModel_.XenResultList_[i].delete_result();
                    ViewModel_.XenResultList_.RemoveAt(i);
                }
            }
            // Recalculation runs once, after all removals are done.
            ViewModel_.re_calculation();
            status_.Content = targetcnt + " deleted - " + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
        }
    }
}
