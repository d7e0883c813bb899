/*
 * Shows the calibration results in a modal window and, when the user accepts, copies the
 * calibrated parameters from the results view model into the owner's ParameterData_.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class CalibrationResultsCommand : ICommand
    {
        #region ICommand members
        public CalibrationResultsCommand(ParameterCalibrationViewModel owner)
        {
            CommandOwner_ = owner;
        }

        public ParameterCalibrationViewModel CommandOwner_ { get; set; }


        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            return true;
        }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            // Results are loaded before the view is built, so the window opens on current data.
            CommandOwner_.CalibrationResultsViewModel_.load_total_result();

            MetroWindow window = new MetroWindow
            {
                Width = CalibrationResultsView.WindowWidth_,
                Height = CalibrationResultsView.WindowHeight_,
                Content = CommandOwner_.CalibrationResultsViewModel_.view()
            };


            var dlg = window.ShowDialog();


            // ShowDialog returns a nullable bool; only an explicit true copies, while false or
            // null leaves ParameterData_ unchanged.
            if (dlg == true)
            {
                CommandOwner_.ParameterData_.copy_parameter(CommandOwner_.CalibrationResultsViewModel_.CalibrationParameterData_);
            }

        }
        #endregion //ICommand members
    }
}
