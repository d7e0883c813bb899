/*
 * Deletes the tree node it was built for by asking the node's container to remove it. CanExecute
 * refuses CorrelationInfo. Otherwise both methods accept a node whose Parent_ is one of five
 * section kinds, which is removed through that section's own remove method. A ScenarioInfo is
 * accepted too and is removed through its Ancestor_. The section containers themselves pass only
 * if their own Parent_ is one of those kinds. One output line is logged after any branch.
 */
using InsuranceHedge;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class DeleteSectionCommand : ICommand
    {
        #region ICommand members
        public Section CommandOwner_ { get; set; }

        public DeleteSectionCommand(Section vm)
        {
            CommandOwner_ = vm;
        }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            if (CommandOwner_ is CorrelationInfo)
                return false;

            if (CommandOwner_.Parent_ is ProcessesSection)
                return true;

            if (CommandOwner_.Parent_ is VariablesSection)
                return true;

            if (CommandOwner_.Parent_ is CalculationsSection)
                return true;

            if (CommandOwner_.Parent_ is ExchangesSection)
                return true;

            if (CommandOwner_.Parent_ is ShocksSection)
                return true;

            if (CommandOwner_ is ScenarioInfo)
                return true;


            return false;
        }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            // Parent tests come first, and the first match wins. In each branch the owner is cast
            // to the item type that section holds; if the cast fails, nothing is removed but the
            // output line is still written. Example: a Currency under an ExchangesSection goes to
            // remove_exchange.
            if(CommandOwner_.Parent_ is ProcessesSection)
            {
                ProcessModel pm = CommandOwner_ as ProcessModel;
                if (pm != null)
                {
                    ((ProcessesSection)CommandOwner_.Parent_).remove_process(pm);
                }
            }else if (CommandOwner_.Parent_ is VariablesSection)
            {
                Variable v = CommandOwner_ as Variable;
                if (v != null)
                {
                    ((VariablesSection)CommandOwner_.Parent_).remove_variable(v);
                }
            }
            else if (CommandOwner_.Parent_ is CalculationsSection)
            {
                Calculation calcuation = CommandOwner_ as Calculation;
                if (calcuation != null)
                {
                    ((CalculationsSection)CommandOwner_.Parent_).remove_calculation(calcuation);
                }
            }
            else if (CommandOwner_.Parent_ is ExchangesSection)
            {
                Currency cur = CommandOwner_ as Currency;
                if (cur != null)
                {
                    ((ExchangesSection)CommandOwner_.Parent_).remove_exchange(cur);
                }
            } else if(CommandOwner_.Parent_ is ShocksSection)
            {
                VariableShock shock = CommandOwner_ as VariableShock;
                if (shock != null)
                {
                    ((ShocksSection)CommandOwner_.Parent_).remove_shock(shock);
                }
            }else if(CommandOwner_ is ScenarioInfo)
            {
                //scenarioinfo는 ScenarioInfoList에서 사라지도록 한다.

                ScenarioInfo si = CommandOwner_ as ScenarioInfo;
                si.Ancestor_.removeScenarioInfo(si);
            }
            else
            {
                // Reached only when none of the tests above match, a case CanExecute reports as
                // false. This line therefore runs only if Execute is called without checking
                // CanExecute.
                CommandOwner_.Parent_.remove_section(CommandOwner_);
            }

            MainWindow.OutputViewModel_.addOutput("delete section command");

        }
        #endregion //ICommand members
    }
}
