/*
 * Shows the files of a FileInstrumentLoader in a list and writes the chosen one back to the
 * loader. read_loader must be called before any selection, since the selection handler writes
 * through ViewModel_. OK and Cancel cast Parent to Window, so the control must be the direct
 * content of a window.
 */
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMx
{
    /// <summary>
    /// Lists the files of a FileInstrumentLoader; the chosen one becomes its SelectedFile_.
    /// </summary>
    public partial class FileInstrumentLoaderView : UserControl
    {
        public FileInstrumentLoader ViewModel_ { get; set; }

        public FileInstrumentLoaderView()
        {
            InitializeComponent();
        }

        public void read_loader(FileInstrumentLoader loader)
        {
            this.ViewModel_ = loader;
            this.fileListView_.ItemsSource = this.ViewModel_.FileList_;
        }

        private void fileListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection, or an item that is not a FileInfo, stores null.
            this.ViewModel_.SelectedFile_ = this.fileListView_.SelectedItem as System.IO.FileInfo;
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
