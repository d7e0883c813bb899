/*
 * Shows a view model's run items in the status grid and opens a run's results on double-click.
 * setViewModel must run first, because it sets both the DataContext and the grid source. A
 * double-click loads the selected run's result info from file and docks its view as a new tab.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.AvalonDock.Layout;

namespace ScenarioGenerator
{
    /// <summary>
    /// OutputView.xaml の相互作用ロジック
    /// </summary>
    public partial class OutputView : UserControl, ISetViewModel<OutputViewModel>
    {
        public OutputViewModel ViewModel_ { get; set; }

        public OutputView()
        {
            InitializeComponent();
        }

        public void setViewModel( OutputViewModel vm )
        {
            ViewModel_ = vm;
            this.DataContext = ViewModel_;
            genStatusDataGrid_.ItemsSource = ViewModel_.RunItems_;
        }

        /// <summary>
        /// 結果のViewを生成する
        /// </summary>
        private void genStatusDataGrid__PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var runItem = genStatusDataGrid_.SelectedItem as RunItem;
            // Any failure while loading the result or building its view ends in a single message
            // box rather than an exception.
            try
            {
                if (runItem != null)
                {
                    var resultInfo = new ScenarioInfoResult(runItem.ScenSet_,runItem.ScenID_, runItem.ResultID_);
                    resultInfo.load_from_resultinfofile();

var doc = new LayoutDocument();

doc.IconSource = Application.Current.TryFindResource("results_section_icon") as System.Windows.Media.Imaging.BitmapImage;
doc.Title = runItem.ResultID_;
doc.Content = resultInfo.view();

// The document goes to the first document pane found; if the layout has none, nothing is shown.
var pane = MainWindow.DockingManager_.Layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault();
if (pane != null)
{
    pane.Children.Add(doc);
    doc.IsSelected = true;
    doc.IsActive = true;
}
                    }
            }
            catch (Exception)
            {
                MessageBox.Show("Result Load Fail.");
            }
        }
    }
}
