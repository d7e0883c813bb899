/*
 * Shows a VanillaSwap and lets the user replace its contents. setViewModel binds the swap to the
 * main grid and puts a FixedLegView and a VanillaFloatingLegView into their grids. The New button
 * opens a modal template picker, and the Load button opens the shared SystemSettings.Loader_. Both
 * write into the existing ViewModel_, so they need setViewModel to have run first. Each dialog is
 * centred on SystemSettings.MainWindow_ before it is shown.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class VanillaSwapView : UserControl, ISetViewModel<VanillaSwap>
    {
        public VanillaSwap ViewModel_ { get; set; }

        public VanillaSwapView()
        {
            InitializeComponent();                      
        }

        public void setViewModel(VanillaSwap vanillaSwap)
        {
            ViewModel_ = vanillaSwap;
            mainGrid_.DataContext = ViewModel_;

            // Each leg grid is cleared before its view is added, so calling setViewModel again
            // leaves one view per leg.
            fixedLegGrid_.Children.Clear();
            var fixedLegView = new FixedLegView();
            fixedLegView.setViewModel(ViewModel_.FixedLeg_);
            fixedLegGrid_.Children.Add(fixedLegView);

            // The floating leg is read from VanillaFloatingLeg_, not FloatingLeg_ as in the
            // floating bond view.
            floatingLegGrid_.Children.Clear();
            var floatingLegView = new VanillaFloatingLegView();
            floatingLegView.setViewModel(ViewModel_.VanillaFloatingLeg_);
            floatingLegGrid_.Children.Add(floatingLegView);
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            // A fixed 600 by 500 dialog, centred on the main window before ShowDialog so it opens
            // in place.
            var window = new MetroWindow();
            window.Width = 600;
            window.Height = 500;

            WindowPositionHelper.center_position(SystemSettings.MainWindow_, window);

            var builder = new VanillaSwapTemplateBulder();
            // The builder is loaded before its view is taken, so the view shows the loaded
            // templates.
            builder.load_type();
            window.Content = builder.view();

            // ShowDialog blocks until the window closes and returns a nullable bool.
            var result = window.ShowDialog();
            // Only a true result with a chosen template changes anything. Cancel, close, or no
            // selection leaves ViewModel_ as it was. The template gets the current ViewModel_ and
            // the builder's reference date.
            if (result != null && result == true && builder.SelectedTemplate_ != null)
            {                
                builder.SelectedTemplate_.build_instrument(ViewModel_, builder.ReferenceDate_);
            }            
        }

        /// <summary>
        /// Reuses the shared SystemSettings.Loader_ with type VanillaSwap. On OK the selection is copied
        /// into ViewModel_, whose reference stays the same, so DataContext needs no reset.
        /// </summary>
        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            var window = new MetroWindow();
            window.Width = 600;
            window.Height = 500;

            WindowPositionHelper.center_position(SystemSettings.MainWindow_, window);

            SystemSettings.Loader_.load_type(InstrumentTypeEum.VanillaSwap);
            window.Content = SystemSettings.Loader_.view();

            var result = window.ShowDialog();
            // A null or false result leaves ViewModel_ unchanged. The cast throws if the loader's
            // selection is of another type.
            if (result != null && result == true)
            {
                ViewModel_.Copy((VanillaSwap)SystemSettings.Loader_.selected_instrument());
            }
        }
    }
}
