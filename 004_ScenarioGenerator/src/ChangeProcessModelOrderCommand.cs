/*
 * Moves a process model one step up or down within its owning ProcessesSection. The direction is
 * set at construction, so moving both ways needs two instances. The move itself is done by the
 * parent section's change_order.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class ChangeProcessModelOrderCommand : ICommand
    {
        #region ICommand members

        /// <summary>
        /// Instance of ScenarioGeneratorViewModel
        /// </summary>
        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }
        public enum Type
        {
            Up,
            Down
        }
        public Type Direction_ { get; private set; }
        public ChangeProcessModelOrderCommand(ScenarioGeneratorViewModel owner, Type direction)
        {
            CommandOwner_ = owner;
            Direction_ = direction;
        }

        /// <summary>
        /// Only a ProcessModel enables the command, which Execute relies on when it casts the
        /// parameter and reads its Parent_.
        /// </summary>
        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            if (parameter is ProcessModel)
                return true;
            else
                return false;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            ProcessModel pm = parameter as ProcessModel;
            ProcessesSection ps = pm.Parent_ as ProcessesSection;

            ps.change_order(pm,Direction_);
        }

        #endregion //ICommand members
    }
}
