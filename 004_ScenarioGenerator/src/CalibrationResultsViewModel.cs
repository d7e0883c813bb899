/*
 * Lists the files in a data directory as calibration result entries, loads a chosen entry's JSON
 * on demand into a shared parameter data object, and builds a view over itself. DataDir_ and
 * CalibrationParameterData_ are never set here, so the caller must assign them before
 * load_total_result or load_calibration_result runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace ScenarioGenerator
{
	public class CalibrationResultsViewModel : INotifyPropertyChanged {
		public CalibrationResultsViewModel() {
			CalibrationResultList_ = new List<CalibrationResultFile>();
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(String propertyName)     {
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		public CalibrationParameterData CalibrationParameterData_ { get; set; }

		public DirectoryInfo DataDir_;
		public List<CalibrationResultFile> CalibrationResultList_ { get; set; }

		public void load_total_result()
		{
			CalibrationResultList_.Clear();

			// A missing directory is created so the enumeration below yields zero entries instead
			// of throwing DirectoryNotFoundException.
			if (!DataDir_.Exists) {
				DataDir_.Create();
			}
			foreach (FileInfo fileInfo in DataDir_.EnumerateFiles()) {
				CalibrationResultFile cr = new CalibrationResultFile();
				cr.ThisFile_ = fileInfo;
				cr.Name_ = Path.GetFileNameWithoutExtension(fileInfo.Name);
				CalibrationResultList_.Add(cr);
			}
		}

		public void load_calibration_result(CalibrationResultFile cr) {
			// An entry whose JsonData_ is already set skips reading its file again.
			if (cr.JsonData_ == null) {
				cr.load_from_jsonfile();
			}

			CalibrationParameterData_.load_result_from_json(cr.JsonData_);
		}
		public System.Windows.Controls.Control view() {
			CalibrationResultsView v = new CalibrationResultsView();

			v.read_result(this);

			return v;
		}
	}
}
