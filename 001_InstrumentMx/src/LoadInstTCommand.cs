/*
 * Opens a 600 by 500 window centred on the main window. It fills the shared loader with the stored
 * instruments of the owner's InstType_ and shows the loader's view as the window's content.
 */
using MahApps.Metro.Controls;

namespace InstrumentMx
{
    /// <summary>
    /// Lists the stored instruments of the owner's type and copies the chosen one into the owner.
    /// </summary>
    public class LoadInstTCommand<T> : LoadInstCommand where T : Instrument
    {
        public LoadInstTCommand(Instrument inst) : base(inst)
        {
        }

        public override void Execute(object parameter)
        {
            MetroWindow mw = new MetroWindow();
            mw.Width = 600;
            mw.Height = 500;

            WindowPositionHelper.center_position(SystemSettings.MainWindow_, mw);

            SystemSettings.Loader_.load_type(CommandOwner_.InstType_);
            mw.Content = SystemSettings.Loader_.view();

            var result = mw.ShowDialog();
            if (result == true)
            {
                // as T gives null when nothing is chosen or the choice is of another type, and the
                // owner is then left unchanged.
                T selected = SystemSettings.Loader_.selected_instrument() as T;
                if (selected != null)
                {
                    CommandOwner_.Copy(selected);
                }
            }
        }
    }
}
