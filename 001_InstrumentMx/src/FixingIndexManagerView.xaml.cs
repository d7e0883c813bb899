/*
 * Lets the user pick a fixing index in a dialog. read_fixings stores the manager and binds the
 * list to its FixingIndexList_. Every selection change then writes the picked item to the
 * manager's SelectedFixingIndex_, and OK or Cancel sets the hosting window's DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMx
{
    /// <summary>
    /// FixingIndexManagerView.xaml の相互作用ロジック
    /// </summary>
    public partial class FixingIndexManagerView : UserControl
    {
        public FixingIndexManager ViewModel_ { get; set; }

        public FixingIndexManagerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the manager as the view model and lists its fixing indexes.
        /// </summary>
        public void read_fixings(FixingIndexManager fixingIndexManager)
        {
            this.ViewModel_ = fixingIndexManager;
            this.fixingIndexListView_.ItemsSource = this.ViewModel_.FixingIndexList_;
        }

        private void fixingIndexListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This is null when the selection is cleared, and read_fixings must have run first or
            // this line throws.
            this.ViewModel_.SelectedFixingIndex_ = this.fixingIndexListView_.SelectedItem as FixingIndex;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
        }
    }
}
