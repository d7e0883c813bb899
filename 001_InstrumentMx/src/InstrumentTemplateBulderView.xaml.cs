/*
 * Dialog content for choosing an instrument template: read_loader stores the builder and fills the
 * grid from its InstTemplateList_, each selection change copies the chosen Instrument.Template
 * into the builder's SelectedTemplate_, and OK or Cancel sets the parent window's DialogResult to
 * true or false and closes it.
 */
using System.Windows;
using System.Windows.Controls;
using QLNet;

namespace InstrumentMx
{
    /// <summary>
    /// InstrumentTemplateBulderView.xaml の相互作用ロジック
    /// </summary>
    public partial class InstrumentTemplateBulderView : UserControl
    {
        public InstrumentTemplateBulder ViewModel_ { get; set; }

        public InstrumentTemplateBulderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ローダーモデルの読み込み.
        /// </summary>
        /// <param name="builder">データローダー</param>
        public void read_loader(InstrumentTemplateBulder builder)
        {
            // The builder is set before ItemsSource so that the selection handler already has a
            // view model if rebinding the grid raises SelectionChanged.
            this.ViewModel_ = builder;
            this.instrumentTemplateDataGrid_.ItemsSource = this.ViewModel_.InstTemplateList_;
        }

        /// <summary>
        /// 選択変更.
        /// </summary>
        /// <param name="sender">send object.</param>
        /// <param name="e">select changed event.</param>
        private void instrumentTemplateDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as cast yields null for an empty selection or for a row that is not a Template,
            // and that null clears SelectedTemplate_.
            Instrument.Template template = this.instrumentTemplateDataGrid_.SelectedItem as Instrument.Template;
            this.ViewModel_.SelectedTemplate_ = template;
        }

        /// <summary>
        /// OKボタンが押されたときの動作.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // This cast requires the control to be the direct Content of a Window, and any other
            // parent throws InvalidCastException.
            Window parentWindow = (Window)this.Parent;
            parentWindow.DialogResult = true;
            parentWindow.Close();
        }

        /// <summary>
        /// キャンセルボタンが押されたときの動作.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Window parentWindow = (Window)this.Parent;
            parentWindow.DialogResult = false;
            parentWindow.Close();
        }
    }
}
