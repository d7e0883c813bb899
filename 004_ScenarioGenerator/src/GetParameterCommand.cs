/*
 * Has the owning ParameterCalibrationViewModel copy parameters from its own Model_, reporting any
 * failure in the output pane.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class GetParameterCommand : ICommand
    {
        #region ICommand members
        public GetParameterCommand(ParameterCalibrationViewModel owner)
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
            //오류시 msg를 보낸다.
            try
            {
                // The owner passes its own Model_ as the source. A thrown exception is caught
                // below, so the command ends normally and the user sees only the message.
                CommandOwner_.copyParameter(CommandOwner_.Model_);
            }
            catch (Exception e){
                MainWindow.OutputViewModel_.addOutput(e.Message);
            }
        }
        #endregion //ICommand members
    }
}
