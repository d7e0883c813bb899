/*
 * Asks the user which scenarios to generate in a modal pop-up and, on confirmation, saves and then
 * generates them through the owner's IGenerate. The main window gets a pop-up effect before the
 * dialog opens. That effect is cleared after cancel, after success or a caught failure, and before
 * the early return when no scenario exists.
 */
using InstrumentMx;
using InsuranceHedge;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls;
namespace ScenarioGenerator
{
    public class GenerateCommand : ICommand
    {
        #region ICommand members
        public GenerateCommand(ScenarioGeneratorViewModel vm)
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
            MetroWindow window = new MetroWindow();
            window.Title = "Generate";
            window.Width = RunPopUpView.Width_;
            window.Height = RunPopUpView.Height_;

            window.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            window.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            
            window.BorderThickness = new Thickness(1);

            WindowPositionHelper.center_position((Window)Application.Current.MainWindow, window);

            WindowEffectHelper.popup_effect((Window)Application.Current.MainWindow);
            RunPopUpViewModel vm = new RunPopUpViewModel(CommandOwner_);
            window.Content = vm.view();
            var dlg = window.ShowDialog();

            if (dlg == true)
            {
                IGenerate gen = CommandOwner_;
                try
                {
                    // Saving comes before the empty-list check, so it runs even when generation is
                    // then refused.
                    gen.save();
                    if (CommandOwner_.ScenarioInfoList_.Count == 0)
                    {
                        MainWindow.OutputViewModel_.addOutput("at least one scenario is needed.");
                        WindowEffectHelper.popup_effect_clear((Window)Application.Current.MainWindow);
                        return;
                    }

                    GenInfomation genresult = new GenInfomation();
                    genresult.SetName_ = CommandOwner_.ScenarioCollectionName_;
                    // Only rows checked in the dialog are passed on; e.g. rows A, B and C with A
                    // and C checked give the list A, C. GenOrder_ and ThreadNum_ keep their
                    // default of 1.
                    genresult.SelectedScenNames_ = vm.ScenarioGenInfoList_.Where(x => x.IsSelected_).Select(x => x.ScenName_).ToList();

                    gen.generate(genresult);


                    
                }
                catch (Exception e)
                {
                    // A failure in save or generate is reported as two output lines, a fixed
                    // message followed by the exception's own. The method then goes on to clear
                    // the effect.
                    MainWindow.OutputViewModel_.addOutput("generate fail");
                    MainWindow.OutputViewModel_.addOutput(e.Message);
                }

            }

            WindowEffectHelper.popup_effect_clear((Window)Application.Current.MainWindow);
        }



        #endregion //ICommand members
    }
}
