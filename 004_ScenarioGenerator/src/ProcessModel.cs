/*
 * Base class for process model sections. It holds the model type, measure, factor count,
 * calculation view model and templates, and subclasses supply parameter loading and text building.
 * It validates Name_ against sibling processes through IDataErrorInfo, rebuilds the selected
 * calculations from the CALCULATION key, and can build a test scenario that holds only this
 * process. Several members cast Parent_ to ProcessesSection and Parent_.Parent_ to ScenarioInfo,
 * so the model must sit in a processes section of a scenario.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using InsuranceHedge;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Newtonsoft.Json;

namespace ScenarioGenerator
{
	public abstract class ProcessModel : Section, IDataErrorInfo
	{
		/// <summary>
		/// Created lazily by the AdditionalCalculationCommand getter and reused afterwards.
		/// </summary>
		public RelayCommand _additionalCalculationCommand;

		public enum MeasureEnum
		{
			Real,
			Neutral,
		}
		
		public enum ModelType
		{
			HullWhite1F,
			BK1F,
			HullWhite2F,
			G2,
			G2Ext,
			ExpVasicek1F,
			Vasicek1F,
			CIR1F,
			CIR1FExt,
			HybridGBM,
			GBM,
			GBM_Const,
			GBM_LocalVol,
			CEV,
			CEV_Const,
			CEV_LocalVol,
			GarmanKohlhagen,
			Heston,
			CryptoCurrency
		}

		protected ModelType model_Type_;
		[ReadOnly(true)]
		[Browsable(true)]
		[Category("Process Common")]
		[DisplayName("Model Type")]
		public ModelType Model_Type_ {
			get {
				return model_Type_;
			}
			set {
				if (model_Type_ != value) {
					model_Type_ = value;
					RaisePropertyChanged("Model_Type_");
				}
			}
		}

		public string BuiltInName_ = "NoName";
		public string JsonParaTemplateName_ = "NoName";
		public string ProcessModelName_ { get; set; }
		
		public ProcessModel.MeasureEnum MeasureEnum_ { get; set; }
		public int Factor_ { get; set; }

		public abstract void load_json_template();
		public abstract void setParameter(ModelParameter parameter);
		public abstract void setParameter(CalibrationParameterData parameter);
		public abstract double initial_value();
		public abstract ModelParameter get_parameter();

		public ParameterCalibrationViewModel MarketConsistentCalibrationViewModel_ { get; set; }
		public ParameterCalibrationViewModel HistoricalCalibrationViewModel_ {get;set;}
		
		public ProcessModel() {
			CalculationList_ = new ObservableCollection<AdditionalCalculationItem>();
			TemplateList_ = new ObservableCollection<Template>();
			// Factor_ starts at 1; subclasses may set a larger count in their own constructors.
			Factor_ = 1;
			
			CalculationViewModel_ = new CalculationViewModel();
			LineGraphViewModel_ = new LineGraphViewModel();
			AdditionalCalculationCommand_ = new AdditionalCalculationCommand(this);
		}
		public override string ScenID() {
			return Parent_.ScenID();
		}
		public override string ScenName() {
			return Parent_.ScenName();
		}
		
		public AdditionalCalculationCommand AdditionalCalculationCommand_ { get; set; }
		/// <summary>
		/// Wraps AdditionalCalculationCommand_ in a RelayCommand so bindings see an ICommand. The
		/// lambdas read the property on each call, so a later replacement of
		/// AdditionalCalculationCommand_ still takes effect.
		/// </summary>
		public ICommand AdditionalCalculationCommand
		{
			get
			{
				if (_additionalCalculationCommand == null) {
					_additionalCalculationCommand = new RelayCommand(param => this.AdditionalCalculationCommand_.Execute(param), param => this.AdditionalCalculationCommand_.CanExecute(param));
				}
				return _additionalCalculationCommand;
			}
		}
		
		/// <summary>
		/// A null Error reports no object-level error; errors come only from the per-property
		/// indexer.
		/// </summary>
		public string Error {
			get {
				return null;
			}
		}
		
		/// <summary>
		/// Only Name_ is validated: a null or empty name gets a prompt, and a name equal to another
		/// process's name in the same section is reported as duplicated. This model is excluded by
		/// reference, so it never matches itself.
		/// </summary>
		public string this[string columnName] {
			get {
				string ret = null;

				if (columnName == "Name_") {
					IEnumerable<String> names = ((ProcessesSection)Parent_).get_processModel().Where(v => (v != this)).Select(v => v.Name_);
					if (string.IsNullOrEmpty(Name_)) {
						ret = "Please enter a Name";
					} else if (names.Contains(Name_)) {
						ret = "Name is duplicated.";
					}
				}
			
				return ret;
			}
		}
		
		public virtual void build_template_model(Template template) {
			
		}

		public CalculationViewModel CalculationViewModel_ { get; set; }
		protected void calculation_parsing() {
			CalculationList_.Clear();
			// A missing CALCULATION key is added with an empty value so the parsing below always
			// has an entry.
			if (!KeyMap_.ContainsKey("CALCULATION")) {
				KeyMap_["CALCULATION"] = new InputKeyValue { KeyName_ = "CALCULATION", Value_ = "" };
			}
			
			List<String> names = KeyMap_["CALCULATION"].parsingValue_list();
			CalculationsSection cs = ((ScenarioInfo)Parent_.Parent_).calculationSection();
			List<Calculation> cals = cs.get_calculations();
			// The selectable list becomes a fresh collection of the scenario's calculations, and
			// each parsed name is looked up and appended in order.
			CalculationViewModel_.SourceCalculations_ = new ObservableCollection<Calculation>(cals);
			CalculationViewModel_.SelectedCalculations_.Clear();
			foreach(String s in names) {
				Calculation c = cs.get_calculation(s);
				CalculationViewModel_.SelectedCalculations_.Add(c);
			}
		}

		[Browsable(false)]
		public ObservableCollection<AdditionalCalculationItem> CalculationList_ { get; set; }

		public class Template
		{
			public Template(ModelType modelType) {
				ModelType_ = modelType;
			}

			public ModelType ModelType_ { get; set; }
		 
			public string Contents_ { get; set; }
		 
			public void load(string template) {
				
			}
		}

		[Browsable(false)]
		public ObservableCollection<Template> TemplateList_ { get; set; }
		/// <summary>
		/// Read process templates from templates directory
		/// </summary>
		public void load_templates() {
			string modelTypeName = Model_Type_.ToString();
			// Templates live under the program path in a folder named after the model type, for
			// example ...\template\process\CryptoCurrency. CreateDirectory returns an existing
			// folder or creates it, so a missing folder gives an empty list.
			string templatesPath = "scen_input_file\\template\\process";
			DirectoryInfo process = Directory.CreateDirectory(SystemVariable.ProgramPath_ + "\\" + templatesPath + "\\" + modelTypeName);

			TemplateList_.Clear();
			foreach (FileInfo fileinfo in process.GetFiles()) {
				StreamReader sr = File.OpenText(fileinfo.FullName);
				Template tmpl = new Template(Model_Type_);
				tmpl.load(sr.ReadToEnd());
				TemplateList_.Add(tmpl);
			}
		}
		
		public virtual void setShock(ShockSetting shockSetting) {

		}

		/// <summary>
		/// Serializes the scenario with build_xens and reloads it into a separate ScenarioInfo, so
		/// the removals below apply to the copy and not to scenInfo. It then strips the other
		/// processes, keeps only the first shock section and builds contents into a new BuildError.
		/// </summary>
		public void test_generate() {
			
			String ss = ((ScenarioInfo)Parent_.Parent_).Ancestor_.build_xens();
			ScenarioInfo scenInfo = (ScenarioInfo)Parent_.Parent_;
			ScenarioInfo cp_scenInfo = new ScenarioInfo(scenInfo.Ancestor_);
			cp_scenInfo.load_from_scentext(ss);
			ProcessesSection processesSection_ = cp_scenInfo.processesSection();
			bool result = true;
			// Each call removes at most one section and returns straight away, so the loop repeats
			// until a full pass finds nothing left to remove.
			while (result == true) {
				result = remove_otherprocess_iterative(processesSection_);	
			}
			ShocksSection shocksSection_ = cp_scenInfo.shocksSection();
			// Assumes at least one shock section exists.
			Section fc = shocksSection_.SectionList_[0];
			shocksSection_.SectionList_.Clear();
			shocksSection_.SectionList_.Add(fc);

			BuildError buildError = new BuildError();
			cp_scenInfo.build_contents(buildError);
		}

		public System.Windows.Controls.Control info_view() {
			ProcessModelHeaderInformationView pi = new ProcessModelHeaderInformationView();
			
			pi.read_processmodel(this);
			
			return pi;
		}

		public LineGraphViewModel LineGraphViewModel_ { get; set; }
		/// <summary>
		/// Skips processes with this model's name and any correlation section. The first other
		/// section found is removed with remove_process or remove_section, depending on whether it
		/// is a process, and true is returned.
		/// </summary>
		public bool remove_otherprocess_iterative(ProcessesSection ps) {
			foreach (Section s in ps.SectionList_) {
				ProcessModel pm = s as ProcessModel;
				if (pm != null && pm.Name_ == this.Name_) {
					continue;
				}
				//don't delete correlation
				if (s as CorrelationInfo != null) {
					continue;
				}
				if (pm != null) ps.remove_process(pm); else ps.remove_section(s);
				return true;
			}
			return false;
		}

		public virtual void set_valid_test() {
			UncondiExpCalculation cal = new UncondiExpCalculation();
			CalculationViewModel_.addCalculation(cal);
		}
		
		/// <summary>
		/// Removes calculations by name; besides the one that set_valid_test adds, it also removes
		/// RandomZ1 and RandomZ.
		/// </summary>
		public virtual void remove_valid_test() {
			CalculationViewModel_.removeCalculation("UnconditionalExpectation");
			CalculationViewModel_.removeCalculation("RandomZ1");
			CalculationViewModel_.removeCalculation("RandomZ");
		}

		/// <summary>
		/// Only the name and model type are written, for example "type": "CryptoCurrency".
		/// </summary>
		public override JObject build_json() {
			JObject jo = new JObject();
			jo["name"] = Name_;
			jo["type"] = Model_Type_.ToString();
			return jo;
		}
	}
	

}
