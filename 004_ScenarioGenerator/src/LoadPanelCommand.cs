/*
 * Opens the start pop-up as a fixed-size modal window over the main window. If the user confirms a
 * file, it is loaded through the main view model's OpenFileSetCommand_. The pop-up's Status_ picks
 * the load path: Last loads without recording the file and then clears ThisFile_, and any other
 * status uses the normal load. The main window's pop-up effect is applied before the dialog and
 * cleared once it has closed.
 */
using InstrumentMx;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls;
using System;
namespace ScenarioGenerator
{
    public class LoadPanelCommand : ICommand
    {
        #region ICommand members
        public LoadPanelCommand(ScenarioGeneratorViewModel vm)
        {
            CommandOwner_ = vm;
        }


        public ScenarioGeneratorViewModel CommandOwner_ { get; set; }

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
            StartPopUpViewModel vm = new StartPopUpViewModel();

            MetroWindow window = new MetroWindow();
            window.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            window.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            window.Height = StartPopUpView.Height_;
            window.Width = StartPopUpView.Width_;
            // NoResize, together with the hidden maximize and minimize buttons, keeps the pop-up
            // at the size given by StartPopUpView.
            window.ResizeMode = ResizeMode.NoResize;
            window.Title = "Load Scenario";
            window.ShowMaxRestoreButton = false;
            window.ShowMinButton = false;
            window.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            window.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            
            window.Content = vm.view();


            WindowPositionHelper.center_position((Window)Application.Current.MainWindow, window);

            WindowEffectHelper.popup_effect((Window)Application.Current.MainWindow);
            
            // Blocks until the pop-up closes; the view model keeps the user's choice for the
            // checks below.
            var dlg = window.ShowDialog();

            // Both a selected file and a true dialog result are needed. A file picked and then
            // cancelled, or a confirmed dialog with no file, loads nothing.
            if(vm.SelectedFileInfo_ != null)
            {
                if(dlg == true)
                {
                    //load

                    if(vm.Status_ == StartPopUpViewModel._Status.Last)
                    {
                        MainWindow.ScenarioGeneratorViewModel_.OpenFileSetCommand_.load_file_without_record(vm.SelectedFileInfo_.FileInfo_);
                        //선택된파일을 지운다.
                        MainWindow.ScenarioGeneratorViewModel_.ThisFile_ = null;
                    }
                    else
                    {
                        //이경우 기존파일의 최근방식으로 진행한다..
                        MainWindow.ScenarioGeneratorViewModel_.OpenFileSetCommand_.load_file(vm.SelectedFileInfo_.FileInfo_);
                    }
                    
                }
            }


            WindowEffectHelper.popup_effect_clear((Window)Application.Current.MainWindow);
        }
        #endregion //ICommand members
    }
}
