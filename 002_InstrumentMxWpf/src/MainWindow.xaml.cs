/*
 * Main window whose button opens a separate window showing a FixedBondView for a newly constructed
 * FixedBond.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();                        
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each click makes a new non-modal window and a fresh FixedBond, so nothing is shared
            // between clicks.
            var window = new Window();            

            var instrument = new FixedBond();
            var view = new FixedBondView();
            view.setViewModel(instrument);
            window.Content = view;
            window.Show();
        }
    }
}
