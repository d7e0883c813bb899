/*
 * Writes a calibration job file for the owning ParameterCalibrationViewModel and hands it to the
 * calibration runner. If refreshing the tools or the tool check throws, the message goes to the
 * output pane and nothing is written. The file name and the file contents share one timestamp.
 */
using InsuranceHedge;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;


namespace ScenarioGenerator
{
    public class CalibrateCommand : ICommand
    {
        #region ICommand members
        public CalibrateCommand(ParameterCalibrationViewModel owner)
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
            try
            {
                CommandOwner_.get_calibrationtool_from_marketdatavm();
                isCalibratable();
            }
            catch (Exception e)
            {
                MainWindow.OutputViewModel_.addOutput(e.Message);
                return;
            }

            DateTime dt = DateTime.Now;
            // Joins ScenID, the model name and a 14-digit local yyyyMMddHHmmss stamp with
            // underscores; e.g. scenario S1 and model M give S1_M_ followed by the stamp. Two runs
            // within the same second produce the same name.
            string filename_without_extension = CommandOwner_.Model_.ScenID()+"_"+ CommandOwner_.Model_.Name_+ "_"  +  dt.ToString("yyyyMMddHHmmss");
            string filename = filename_without_extension + ".clb";

            string calibrate_content = CommandOwner_.calibrate_contents(dt, filename_without_extension);
            if (!Directory.Exists(SystemVariable.CalibrateTempPath_))
            {
                Directory.CreateDirectory(SystemVariable.CalibrateTempPath_);
            }
            // WriteAllText replaces any file already at that path.
            File.WriteAllText(SystemVariable.CalibrateTempPath_ + "\\" + filename, calibrate_content);
            // Only the bare file name is passed; the engine joins it with CalibrateTempPath_
            // itself.
            ExecuteExe.calibrate_file_temp.calibrate_filename = filename;
            ExecuteExe.calibrate_file_temp.execute();

        }

        /// <summary>
        /// Throws when the tool list is empty, so the catch in Execute turns this into the message
        /// shown to the user.
        /// </summary>
        public void isCalibratable()
        {
            if(CommandOwner_.ParameterData_.CalibrationToolList_.Count == 0)
            {
                throw new Exception("calibration tool is need.");
            }


        }
        #endregion //ICommand members
    }
}
