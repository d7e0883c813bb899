/*
 * Always-enabled WPF command built for one ScenarioInfo, which it keeps in CommandOwner_; WPF's
 * CommandManager decides when its state is requeried.
 */
using InsuranceHedge;
using System.Windows.Controls;
using System.Windows.Input;
namespace ScenarioGenerator
{
    public class GenerateSectionCommand : ICommand
    {
        #region ICommand members
        public GenerateSectionCommand(ScenarioInfo vm)
        {
            CommandOwner_ = vm;
        }

        /// <summary>
        /// Public and settable, so the scenario the command serves can be swapped after
        /// construction.
        /// </summary>
        public ScenarioInfo CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            return true;
        }


        public event System.EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {


        }
        #endregion //ICommand members
    }
}
