/*
 * Routes an "add" request from a tree node to the add dialog for that node's section kind.
 * CanExecute and Execute both test whether the Section given at construction, or its Parent_, is
 * one of five section kinds: processes, shocks, variables, calculations or exchanges. A section
 * container and each item directly under it therefore behave the same. Execute builds a fresh add
 * command around the main window's ScenarioGeneratorViewModel_, runs it, then logs one output
 * line.
 */
using InsuranceHedge;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class AddSectionCommand : ICommand
    {
        #region ICommand members
        public Section CommandOwner_ { get; set; }
        public AddSectionCommand(Section vm)
        {
            CommandOwner_ = vm;
        }

        /// <summary>
        /// CorrelationInfo is rejected before any section test, so a correlation node never enables
        /// Add, even when its Parent_ is one of the section kinds. A null Parent_ simply fails each
        /// is test, so that node gives false.
        /// </summary>
        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            if (CommandOwner_ is CorrelationInfo)
                return false;

            if(CommandOwner_ is ProcessesSection || CommandOwner_.Parent_ is ProcessesSection)
            {
                return true;
            }

            if(CommandOwner_ is ShocksSection || CommandOwner_.Parent_ is ShocksSection)
            { 
                return true;
            }

            if(CommandOwner_ is VariablesSection || CommandOwner_.Parent_ is VariablesSection)
            {
                return true;
            }

            if (CommandOwner_ is CalculationsSection || CommandOwner_.Parent_ is CalculationsSection)
            {
                return true;
            }

            if (CommandOwner_ is ExchangesSection || CommandOwner_.Parent_ is ExchangesSection)
            {
                return true;
            }

            return false;
        }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            // Each add dialog works on the selected scenario, so nothing is added without one.
            if (MainWindow.ScenarioGeneratorViewModel_.SelectedScenarioInfo_ == null)
                return;
            // The first matching branch wins. Only the processes branch hands the owning node to
            // its sub-command; the other four pass the command parameter through unchanged.
            // Example: an owner whose Parent_ is a VariablesSection fails the processes test and
            // runs AddVariableCommand with the parameter.
            if (CommandOwner_ is ProcessesSection || CommandOwner_.Parent_ is ProcessesSection)
            {
                AddProcessModelCommand2 apm2 = new AddProcessModelCommand2(MainWindow.ScenarioGeneratorViewModel_);
                apm2.Execute(CommandOwner_);
            }else if (CommandOwner_ is VariablesSection || CommandOwner_.Parent_ is VariablesSection)
            {
                AddVariableCommand avariable = new AddVariableCommand(MainWindow.ScenarioGeneratorViewModel_);
                avariable.Execute(parameter);
            }
            else if(CommandOwner_ is CalculationsSection || CommandOwner_.Parent_ is CalculationsSection)
            {
                AddCalculationCommand acalculation = new AddCalculationCommand(MainWindow.ScenarioGeneratorViewModel_);
                acalculation.Execute(parameter);
            }
            else if (CommandOwner_ is ExchangesSection || CommandOwner_.Parent_ is ExchangesSection)
            {
                AddCurrencyCommand acurrency = new AddCurrencyCommand(MainWindow.ScenarioGeneratorViewModel_);
                acurrency.Execute(parameter);
            }
            else if (CommandOwner_ is ShocksSection || CommandOwner_.Parent_ is ShocksSection)
            {
                AddShockCommand ashock = new AddShockCommand(MainWindow.ScenarioGeneratorViewModel_);
                ashock.Execute(parameter);
            }
            // Logged after any branch, including when no branch matched; only the missing-scenario
            // return above skips it.
            MainWindow.OutputViewModel_.addOutput("add section command");
        }
        #endregion //ICommand members
    }
}
