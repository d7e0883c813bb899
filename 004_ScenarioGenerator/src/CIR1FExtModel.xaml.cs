/*
 * Defines the CIR++ process model, which holds a fitting yield curve and four rate parameters,
 * each paired with a fix flag, in change-notifying properties. Text is taken in by read_input
 * followed by editor_build, and written back as a keyed "KEY=value;" [PROCESS] section by
 * build_contents. Parameter values can also be set from a JSON template, a model parameter object
 * or calibration results through the setParameter overloads. setParent links the curve and
 * parameter references to the scenario's variables section, and view builds the editing control
 * from the current state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace ScenarioGenerator
{
    public class CIR1FExtModel : ProcessModel
    {
		/// <summary>
		/// The constructor assigns this field directly, so no change notification fires then.
		/// setParent, build_contents and load_json_template use the field, while setParameter goes
		/// through the property.
		/// </summary>
		private YieldTsCurve fittingCurve_;
		/// <summary>
		/// Each setter in this class stores the value and raises PropertyChanged only when it
		/// differs from the current one, so reassigning the same object or flag is silent.
		/// </summary>
		public YieldTsCurve FittingCurve_
		{
			get { return fittingCurve_; }
			set
			{
				if (fittingCurve_ != value)
				{
					fittingCurve_ = value;
					RaisePropertyChanged("FittingCurve_");
				}
			}
		}

		protected ValueRef r0_;
		public ValueRef R0_
		{
			get { return r0_; }
			set
			{
				if (r0_ != value)
				{
					r0_ = value;
					RaisePropertyChanged("R0_");
				}
			}
		}

		private ValueRef alpha_;
		public ValueRef Alpha_
		{
			get { return alpha_; }
			set
			{
				if (alpha_ != value)
				{
					alpha_ = value;
					RaisePropertyChanged("Alpha_");
				}
			}
		}

		private ValueRef longTerm_;
		public ValueRef LongTerm_
		{
			get { return longTerm_; }
			set
			{
				if (longTerm_ != value)
				{
					longTerm_ = value;
					RaisePropertyChanged("LongTerm_");
				}
			}
		}

		protected ValueRef sigma_;
		public ValueRef Sigma_
		{
			get { return sigma_; }
			set
			{
				if (sigma_ != value)
				{
					sigma_ = value;
					RaisePropertyChanged("Sigma_");
				}
			}
		}

		/// <summary>
		/// Fix flags are written as PARA_&lt;NAME&gt;_FIX entries. They start as false here, and
		/// editor_build sets them to false again when their key is absent.
		/// </summary>
		protected bool r0Fix_ = false;
		public bool R0Fix_
		{
			get { return r0Fix_; }
			set
			{
				if (r0Fix_ != value)
				{
					r0Fix_ = value;
					RaisePropertyChanged("R0Fix_");
				}
			}
		}

		protected bool alphaFix_ = false;
		public bool AlphaFix_
		{
			get { return alphaFix_; }
			set
			{
				if (alphaFix_ != value)
				{
					alphaFix_ = value;
					RaisePropertyChanged("AlphaFix_");
				}
			}
		}

		protected bool longTermFix_ = false;
		public bool LongTermFix_
		{
			get { return longTermFix_; }
			set
			{
				if (longTermFix_ != value)
				{
					longTermFix_ = value;
					RaisePropertyChanged("LongTermFix_");
				}
			}
		}

		protected bool sigmaFix_ = false;
		public bool SigmaFix_
		{
			get { return sigmaFix_; }
			set
			{
				if (sigmaFix_ != value)
				{
					sigmaFix_ = value;
					RaisePropertyChanged("SigmaFix_");
				}
			}
		}

		/// <summary>
		/// Flat snapshot of the four parameter values and their fix flags, turned by
		/// calibrate_contents into lines using the same key names as the process text.
		/// </summary>
		public class ParameterData : ICalibration
		{
			public bool R0Fix_ { get; set; }
			public bool AlphaFix_ { get; set; }
			public bool LongTermFix_ { get; set; }
			public bool SigmaFix_ { get; set; }
			public double R0_ { get; set; }
			public double Alpha_ { get; set; }
			public double LongTerm_ { get; set; }
			public double Sigma_ { get; set; }

			/// <summary>
			/// Emits eight lines, each flag before its value, in the order R0, alpha, sigma, long
			/// term. Booleans print through bool.ToString, so R0Fix_ = true yields
			/// "PARA_R0_FIX=True;".
			/// </summary>
			public string calibrate_contents(BuildError buildError)
			{
				StringBuilder contents = new StringBuilder();
				string r0_fix_ = "PARA_R0_FIX=" + R0Fix_ + ";";
				string r0_ = "R0=" + R0_ + ";";

				string para_alpha_fix_ = "PARA_ALPHA_FIX=" + AlphaFix_ + ";";
				string para_alpha_ = "PARA_ALPHA=" + Alpha_ + ";";

				string para_sigma_fix_ = "PARA_SIGMA_FIX=" + SigmaFix_ + ";";
				string para_sigma_ = "PARA_SIGMA=" + Sigma_ + ";";

				string para_longterm_fix_ = "PARA_LONGTERM_FIX=" + LongTermFix_ + ";";
				string para_longterm_ = "PARA_LONGTERM=" + LongTerm_ + ";";

				contents.AppendLine(r0_fix_);
				contents.AppendLine(r0_);
				contents.AppendLine(para_alpha_fix_);
				contents.AppendLine(para_alpha_);
				contents.AppendLine(para_sigma_fix_);
				contents.AppendLine(para_sigma_);
				contents.AppendLine(para_longterm_fix_);
				contents.AppendLine(para_longterm_);
				return contents.ToString();
			}
		}



		/// <summary>
		/// Sets the identity strings, the neutral measure and the icon, then creates a default
		/// curve and four parameter references. The references' Name_ values are the keys they
		/// write and read in the process text. Image_ stays null if the resource is missing or is
		/// not a BitmapImage.
		/// </summary>
		public CIR1FExtModel() : base()
        {
			BuiltInName_ = "CIR1FExt";

            SectionName_ = "CIR1FExt_Process";
            ProcessModelName_ = "Extended Cox-Ingersoll-Ross 1 Factor ( CIR++ )";
            Model_Type_ = ModelType.CIR1FExt;
            MeasureEnum_ = MeasureEnum.Neutral;

			Image_ = Application.Current.TryFindResource("cirext_section_icon") as BitmapImage;

			fittingCurve_ = new YieldTsCurve()
			{
                Name_ = "FITTING",
				LabelName_ = SystemVariable.LabelName.FittingCurve_
			};

			R0_ = new RateValueRef()
			{
				Name_ = "R0",
				LabelName_ = SystemVariable.LabelName.InitialRate_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_,
			};

			Alpha_ = new RateValueRef()
			{
				Name_ = "PARA_ALPHA",
				LabelName_ = SystemVariable.LabelName.MeanReverting_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_,
			};

			LongTerm_ = new RateValueRef()
			{
				Name_ = "PARA_LONGTERM",
				LabelName_ = SystemVariable.LabelName.LongTermRate_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_,
			};

			Sigma_ = new RateValueRef()
			{
				Name_ = "PARA_SIGMA",
				LabelName_ = SystemVariable.LabelName.Volatility_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_,
			};

			// Created after the parameter references exist and given this model as Model_.
			MarketConsistentCalibrationViewModel_ = new CIR1FExtParameterMarketConsistentCalibrationViewModel()
			{
				Model_ = this
			};

			// Only fixed and floating bond calculations are offered for this model.
			CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType>() {
				Calculation.CalcType.FixedBond,
				Calculation.CalcType.FloatingBond,
			};
			CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>()
			{
				new DriftCalculation(){LatexText_ = LatexFormula.CIRExt1F.Drift},
				new SigmaCalculation(){LatexText_ = LatexFormula.CIRExt1F.Sigma},
				new RandomZCalculation(){LatexText_ = LatexFormula.CIRExt1F.RandomZ},
				new ForwardRateCalculation { LatexText_ = LatexFormula.ExpVasicek1F.ForwardRate }
			};

			// The calibration results directory is a fixed subfolder under CaliResultPath_.
			MarketConsistentCalibrationViewModel_.CalibrationResultsViewModel_.DataDir_ = new System.IO.DirectoryInfo(SystemVariable.CaliResultPath_ + "\\model\\cir1fext\\mc");
			Description_ = "The extension of the Cox-Ingersoll-Ross (1985) model, referred to as CIR++";
		}

		/// <summary>
		/// section.Parent_ must be a ScenarioInfo; any other parent makes the as-cast null and the
		/// following call throw. Calculations are attached to the scenario's calculation section.
		/// The curve and each parameter reference are then given the variables section and
		/// refreshed one after another.
		/// </summary>
		public override void setParent(Section section)
		{
			Parent_ = section;
			var variablesSection = (section.Parent_ as ScenarioInfo).variablesSection();
			var calculationsSection = (section.Parent_ as ScenarioInfo).calculationSection();

			CalculationViewModel_.CalculationsSection_ = calculationsSection;

			fittingCurve_.VariablesSection_ = variablesSection;
			fittingCurve_.refresh_curve_variable();

			r0_.VariablesSection_ = variablesSection;
			r0_.refresh_value_variable();

			alpha_.VariablesSection_ = variablesSection;
			alpha_.refresh_value_variable();

			longTerm_.VariablesSection_ = variablesSection;
			longTerm_.refresh_value_variable();

			sigma_.VariablesSection_ = variablesSection;
			sigma_.refresh_value_variable();
		}

		public override System.Windows.Controls.Control view()
		{
			CIR1FExtModelView cir1FExtModelView = new CIR1FExtModelView();
			cir1FExtModelView.read_model(this);

			return cir1FExtModelView;
		}

        /// <summary>
        /// Writes the [PROCESS] header, NAME and MODEL_TYPE, then the curve, then each parameter
        /// directly followed by its fix flag, then the calculation lines, and caches the text in
        /// sourceText_. MODEL_TYPE is uppercased, so ModelType.CIR1FExt gives "CIR1FEXT", which
        /// editor_build turns back into the enum through case-insensitive parsing.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            StringBuilder contents = new StringBuilder();

			contents.AppendLine("[PROCESS]");
			contents.AppendLine("NAME=" + Name_ + ";");
            contents.AppendLine("MODEL_TYPE=" + Model_Type_.ToString().ToUpper() + ";");

			contents.AppendLine(fittingCurve_.build_contents(buildError));

			contents.AppendLine(r0_.build_contents(buildError));
			contents.AppendLine("PARA_R0_FIX=" + R0Fix_ + ";");

			contents.AppendLine(alpha_.build_contents(buildError));
			contents.AppendLine("PARA_ALPHA_FIX=" + AlphaFix_ + ";");

			contents.AppendLine(longTerm_.build_contents(buildError));
			contents.AppendLine("PARA_LONGTERM_FIX=" + LongTermFix_ + ";");

			contents.AppendLine(sigma_.build_contents(buildError));
			contents.AppendLine("PARA_SIGMA_FIX=" + SigmaFix_ + ";");

			contents.AppendLine(CalculationViewModel_.build_contents(buildError));

			sourceText_ = contents.ToString();

			return sourceText_;
		}

		/// <summary>
		/// Reads KeyMap_ after read_input. NAME and MODEL_TYPE are read by indexer without a
		/// presence check, so both must exist. A missing fix flag falls back to false; a present
		/// one goes through Convert.ToBoolean, which accepts "True" or "False" in any case and
		/// throws on other text. The curve and parameter references parse their own keys, and
		/// calculations are parsed last.
		/// </summary>
		public override void editor_build()
		{
			Name_ = KeyMap_["NAME"].Value_;
			Model_Type_ = (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);

			fittingCurve_.editor_build(KeyMap_);

			R0_.editor_build(KeyMap_);
			R0Fix_ = KeyMap_.ContainsKey("PARA_R0_FIX") ? Convert.ToBoolean(KeyMap_["PARA_R0_FIX"].Value_) : false;

			Alpha_.editor_build(KeyMap_);
			AlphaFix_ = KeyMap_.ContainsKey("PARA_ALPHA_FIX") ? Convert.ToBoolean(KeyMap_["PARA_ALPHA_FIX"].Value_) : false;

			LongTerm_.editor_build(KeyMap_);
			LongTermFix_ = KeyMap_.ContainsKey("PARA_LONGTERM_FIX") ? Convert.ToBoolean(KeyMap_["PARA_LONGTERM_FIX"].Value_) : false;

			Sigma_.editor_build(KeyMap_);
			SigmaFix_ = KeyMap_.ContainsKey("PARA_SIGMA_FIX") ? Convert.ToBoolean(KeyMap_["PARA_SIGMA_FIX"].Value_) : false;

			calculation_parsing();
		}

		/// <summary>
		/// Runs the same read_input then editor_build sequence as a template load, starting from an
		/// empty text under the process id CIR1FExtNEW.
		/// </summary>
		public override void build_new_model()
		{
			DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB clsPLUGIN_TXT_TB = new DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB();
			clsPLUGIN_TXT_TB.PROCESS_ID = "CIR1FExtNEW";
			clsPLUGIN_TXT_TB.PROCESS_TXT = "";

			read_input(clsPLUGIN_TXT_TB.PROCESS_TXT);
			editor_build();
		}

		/// <summary>
		/// The template text goes through read_input first, and editor_build then reads KeyMap_.
		/// </summary>
		public override void build_template_model(Template template)
		{
			read_input(template.Contents_);
			editor_build();
		}

		/// <summary>
		/// parameter must be a CIR1FExtModelParameter; otherwise the as-cast yields null and the
		/// first access throws. Only the curve data and the four values are copied; fix flags and
		/// Value_Ref_ links are left as they are.
		/// </summary>
		public override void setParameter(ModelParameter parameter)
		{
			var parameter_ = parameter as CIR1FExtModelParameter;

			FittingCurve_.setCurveData(parameter_.FittingCurve_.YieldTsCurveData_);

			R0_.Value_ = parameter_.R0_;
			Alpha_.Value_ = parameter_.Alpha_;
			LongTerm_.Value_ = parameter_.LongTerm_;
			Sigma_.Value_ = parameter_.Sigma_;

		}

        /// <summary>
        /// Points every reference at a variable named "None" before loading, then writes the
        /// template values through setParameter. The calibration view model copies from this model
        /// last, so it sees the loaded values.
        /// </summary>
        public override void load_json_template()
        {
			CIR1FExtModelParameter modelParam = new CIR1FExtModelParameter();
			fittingCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
			r0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
			alpha_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
			longTerm_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
			sigma_.Value_Ref_ = new ValueVariable() { Name_ = "None" };

			modelParam.load_json_template("template_cir1fext");
			setParameter(modelParam);
			MarketConsistentCalibrationViewModel_.copyParameter(this);

		}

        /// <summary>
        /// Takes each parameter's ResultValue_ from a CIR1FExtCalibrationParameterData; the fitting
        /// curve and fix flags are not changed.
        /// </summary>
        public override void setParameter(CalibrationParameterData parameter)
        {
			var parameter_ = parameter as CIR1FExtCalibrationParameterData;

			R0_.Value_ = parameter_.R0_.ResultValue_;

			Alpha_.Value_ = parameter_.Alpha_.ResultValue_;

			LongTerm_.Value_ = parameter_.LongTerm_.ResultValue_;

			Sigma_.Value_ = parameter_.Sigma_.ResultValue_;
		}

        /// <summary>
        /// The starting value of the process is the current R0 value, where ShortRateModel would
        /// return 0.0.
        /// </summary>
        public override double initial_value()
        {
            return R0_.Value_;
        }

        /// <summary>
        /// Returns a parameter object with only ModelType_ set; the current values are not copied
        /// into it.
        /// </summary>
        public override ModelParameter get_parameter()
        {
            return new CIR1FExtModelParameter()
            {
                ModelType_ = Model_Type_
            };
        }
    }
}
