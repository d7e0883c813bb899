/*
 * Adds a calculation straight to a CalculationsSection through the same modal add dialog. The
 * command is bound to the section rather than to a selected scenario, so CanExecute is always
 * true. Existing calculation names seed the dialog's view model. When the dialog is accepted, the
 * selected calculation's instrument is built or replaced according to the chosen build type, the
 * calculation joins the section, and an optional ListView parameter is rebound.
 */
using InstrumentMx;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddCalculationSummaryCommand : ICommand
    {
        public CalculationsSection CommandOwner_ { get; set; }

        public AddCalculationSummaryCommand(CalculationsSection owner)
        {
            CommandOwner_ = owner;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
        
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            MetroWindow dlg = new MetroWindow();
            dlg.Title = "New Calculation";
            dlg.Width = CalculationAddView.Width_;
            dlg.Height = CalculationAddView.Height_;
            dlg.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dlg.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            // The dialog is centred on the main window, and the main window gets the popup effect
            // until the end of Execute.
            WindowPositionHelper.center_position(Application.Current.MainWindow,dlg );
            WindowEffectHelper.popup_effect(Application.Current.MainWindow);

            CalculationAddView view = new CalculationAddView();
            var list = CommandOwner_.get_calculations().Select((process) => { return process.Name_; }).ToList();
            CalculationAddViewModel vm = new CalculationAddViewModel(list);
            view.setViewModel(vm );
            dlg.Content = view;

            if (dlg.ShowDialog() == true)
            {
                var c = view.SectectedCalculation_;

                // Template builds into the calculation's current instrument using the system
                // reference date, UserData swaps in the selected user data as the instrument, and
                // any other value leaves the instrument unchanged.
                if(vm .InitBuildType_ == CalculationAddViewModel._InitBuildType.Template )
                    vm.SelectedTemplate_.build_instrument(c.Instrument_, InstrumentMx.SystemVariables.ReferenceDate_);
                else if(vm .InitBuildType_ == CalculationAddViewModel._InitBuildType.UserData)
                {
                    c.Instrument_ = vm.SelectedUserData_;
                }

                // The calculation is added only after its instrument has been prepared, so the
                // section receives it fully set up.
                CommandOwner_.add_calculation(view.SectectedCalculation_);
                var med = parameter as System.Windows.Controls.ListView;
                // Rebinding to get_calculations() shows the updated list in the ListView passed as
                // the parameter, if there is one.
                if (med != null) med.ItemsSource = CommandOwner_.get_calculations(); 
            }
            WindowEffectHelper.popup_effect_clear(Application.Current.MainWindow);
        }

    }
}
