/*
 * Saves the scenarios and starts a parallel generation run without any dialog, using the thread
 * count from OptionVariable.ThreadNumForParallel_.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class GenerateParallelCommand : ICommand
    {
        #region ICommand members
        public GenerateParallelCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

        public bool CanExecute(object parameter) //Handles ICommand.CanExecute 
        {
            return true;
        }

        public string GenerateTarget_ { get; set; }


        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)  //Handles ICommand.Execute
        {
            IGenerate ig = CommandOwner_;
            // The save happens before the empty-list check, so it runs even when no generation
            // follows.
            ig.save();

            if(CommandOwner_.ScenarioInfoList_.Count == 0)
            {
                MainWindow.OutputViewModel_.addOutput("at least one scenario is needed.");
                return;
            }

            int nthread = OptionVariable.ThreadNumForParallel_;

            GenInfomation genresult = new GenInfomation();
            genresult.SetName_ = CommandOwner_.ScenarioCollectionName_;
            // SelectedScenNames_ is not set here, so it stays null, and GenOrder_ keeps its
            // default of 1; only the set name and thread count are filled in.
            genresult.ThreadNum_ = nthread;

            ig.generate_parallel(genresult);

        }
        #endregion //ICommand members
    }
}
