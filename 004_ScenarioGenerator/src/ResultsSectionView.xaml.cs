/*
 * Shows the results of one scenario in a list and lets the user open, remove or refresh them, or
 * open a result's folder. read_results must run first: it stores the view model and sets it as the
 * grid's DataContext, loads the results, binds the list and disables the action buttons. Opening a
 * result puts the selected entry's owner view in a new AvalonDock document in the main window's
 * first document pane.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using static ScenarioGenerator.ScenarioInfoResult;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using SD = ScenarioGenerator;

namespace ScenarioGenerator
{
  /// <summary>
  /// Interaction logic for ResultsSectionView.xaml
  /// </summary>
  public partial class ResultsSectionView : UserControl
  {
    public ResultsSectionView()
    {
      InitializeComponent();
    }

    public ResultsSection ViewModel_
    {
      get;
      set;
    }

    public void read_results(ResultsSection resultsSection)
    {
      ViewModel_ = resultsSection;
      mainGrid_.DataContext = ViewModel_;
      // Results are loaded before ItemsSource is set, so the list is bound to a list that is
      // already filled.
      ViewModel_.load_results(ViewModel_.ScenSetName(), ViewModel_.ScenID());
      resultListView_.ItemsSource = ViewModel_.ResultSummaryInfoList_;

      // The load and remove buttons stay disabled until the first selection change enables them.
      loadBtn_.IsEnabled = false;
      loadContextBtn_.IsEnabled = false;
      removeBtn_.IsEnabled = false;
      removeContextBtn_.IsEnabled = false;
    }

    ResultSummaryInfo selectedResultSummaryInfo()
    {
      return resultListView_.SelectedItem as ResultSummaryInfo;
    }

    private void resultListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Any selection change enables all four buttons, so each action handler checks the selection
      // for null itself.
      loadBtn_.IsEnabled = true;
      loadContextBtn_.IsEnabled = true;
      removeBtn_.IsEnabled = true;
      removeContextBtn_.IsEnabled = true;
    }

    private void RemoveResultButton_Click(object sender, RoutedEventArgs e)
    {
      var resultSummaryInfo = selectedResultSummaryInfo();

      if (resultSummaryInfo != null)
      {
        ViewModel_.remove_result(resultSummaryInfo.Owner_);

        // Refreshing the default view over the bound list makes the ListView show the removal.
        var view = System.Windows.Data.CollectionViewSource.GetDefaultView(resultListView_.ItemsSource);
        view.Refresh();
      }
    }

    private void RefreshButton_Click(object sender, RoutedEventArgs e)
    {
      // Reloads without rebinding ItemsSource, so it depends on read_results having set
      // ViewModel_.
      ViewModel_.load_results(ViewModel_.ScenSetName(), ViewModel_.ScenID());
    }

    private void load_result()
    {
      var resultSummaryInfo = selectedResultSummaryInfo();
      var document = new LayoutDocument();

      document.IconSource = Application.Current.TryFindResource("results_section_icon") as BitmapImage;

      if (resultSummaryInfo != null)
      {
        document.Title = resultSummaryInfo.ID_;
        document.Content = resultSummaryInfo.Owner_.view();

        // If the layout has no document pane, the new document is created but never shown.
        var pane = MainWindow.DockingManager_.Layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault();

        if (pane != null)
        {
          pane.Children.Add(document);
          document.IsActive = true;
          document.IsSelected = true;
        }
      }
    }

    private void resultListView__PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      load_result();
    }

    private void LoadResultButton_Click(object sender, RoutedEventArgs e)
    {
      load_result();
    }

    private void openResultFolderBtn__Click(object sender, RoutedEventArgs e)
    {
      var resultSummaryInfo = selectedResultSummaryInfo();

      if (resultSummaryInfo != null)
      {
        var result = resultSummaryInfo.Owner_;

        // Opening the folder is handed to the result's own command, with a null parameter.
        result.OpenResultFolderCommand_.Execute(null);
      }
    }
  }
}
