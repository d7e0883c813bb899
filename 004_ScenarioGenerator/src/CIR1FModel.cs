/*
 * Defines the one-factor CIR process model, which keeps four rate parameters, each with a fix
 * flag, in change-notifying properties and moves them to and from the keyed text of a [PROCESS]
 * section. editor_build reads the parsed key map, including a market-consistent calibration block
 * when one is present. build_contents writes the same keys back, followed by calculation and
 * calibration lines. Values can also come from a named JSON template, a model parameter object's
 * selected data, or calibration results. The class derives from ShortRateModel and does not
 * override initial_value, so its starting value is 0.0.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace ScenarioGenerator
{
    /// <summary>
    /// Unlike CIR1FExtModel, this model has no fitting curve, adds historical calibration and an
    /// expectation graph, and offers spot, forward, discount-factor and bond calculations.
    /// </summary>
    public class CIR1FModel : ShortRateModel
    {
		protected ValueRef r0_;
		/// <summary>
		/// Each setter in this class stores the value and raises PropertyChanged only when it
		/// differs, so reassigning the same object or flag is silent.
		/// </summary>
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
		/// editor_build sets them to false again when their key is missing.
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
		/// JsonParaTemplateName_ names the template that load_json_template reads.
		/// </summary>
		public CIR1FModel() : base()
        {
			BuiltInName_ = "CIR1F";

            SectionName_ = "CIR1F_Process";
            ProcessModelName_ = "Cox-Ingersoll-Ross 1 Factor ( CIR )";
			JsonParaTemplateName_ = "template_cir1f";
			Model_Type_ = ModelType.CIR1F;
            MeasureEnum_ = MeasureEnum.Neutral;

			Image_ = Application.Current.TryFindResource("cir_section_icon") as System.Windows.Media.Imaging.BitmapImage;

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

			MarketConsistentCalibrationViewModel_ = new CIR1FParameterMarketConsistentCalibrationViewModel() { Model_ = this };
			HistoricalCalibrationViewModel_ = new CIR1FParameterHistoricalCalibrationViewModel() { Model_ = this };

			// The Expectation graph is built around this model instance and added to the model's
			// line-graph list.
			ParameterLineGraph parameterLineGraph = new ParameterLineGraph()
			{
				Name_ = "Expectation",
				ILineGraphView_ = new CIR1FUnconditionalExpectation(this),
			};
			LineGraphViewModel_.ParameterLineGraph_.Add(parameterLineGraph);

			CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType>() {
				Calculation.CalcType.SpotRate,
				Calculation.CalcType.ForwardRate,
				Calculation.CalcType.DiscountFactor,
				Calculation.CalcType.FixedBond,
				Calculation.CalcType.FloatingBond,
			};
			CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>()
			{
				new DriftCalculation(){LatexText_ = LatexFormula.CIR1F.Drift},
				new SigmaCalculation(){LatexText_ = LatexFormula.CIR1F.Sigma},
				new RandomZCalculation(){LatexText_ = LatexFormula.CIR1F.RandomZ},
				new ForwardRateCalculation { LatexText_ = LatexFormula.ExpVasicek1F.ForwardRate }
			};
			Description_ = "The Cox–Ingersoll–Ross model (or CIR model) describes the evolution of interest rates.It is a type of 'one factor model' (short rate model) as it describes interest rate movements as driven by only one source of market risk. The model can be used in the valuation of interest rate derivatives. It was introduced in 1985 by John C. Cox, Jonathan E. Ingersoll and Stephen A. Ross as an extension of the Vasicek model";
		}

		/// <summary>
		/// section.Parent_ must be a ScenarioInfo, or the as-cast yields null and the next call
		/// throws. Each parameter reference receives the variables section and is then refreshed.
		/// </summary>
		public override void setParent(Section section)
		{
			Parent_ = section;
			var variablesSection = (section.Parent_ as ScenarioInfo).variablesSection();
			var calculationsSection = (section.Parent_ as ScenarioInfo).calculationSection();

			CalculationViewModel_.CalculationsSection_ = calculationsSection;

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
			CIR1FModelView cir1FModelView = new CIR1FModelView();
			cir1FModelView.read_model(this);

			return cir1FModelView;
		}

        /// <summary>
        /// Writes the header, NAME and MODEL_TYPE (uppercased, for example "CIR1F"), then each
        /// parameter followed by its fix flag as "True" or "False". The calculation lines come next
        /// and the market-consistent calibration block last. The whole text is cached in
        /// sourceText_.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
			StringBuilder contents = new StringBuilder();

			contents.AppendLine("[PROCESS]");
			contents.AppendLine("NAME=" + Name_ + ";");
			contents.AppendLine("MODEL_TYPE=" + Model_Type_.ToString().ToUpper() + ";");

			contents.AppendLine(r0_.build_contents(buildError));
			contents.AppendLine("PARA_R0_FIX=" + R0Fix_ + ";");

			contents.AppendLine(alpha_.build_contents(buildError));
			contents.AppendLine("PARA_ALPHA_FIX=" + AlphaFix_ + ";");

			contents.AppendLine(longTerm_.build_contents(buildError));
			contents.AppendLine("PARA_LONGTERM_FIX=" + LongTermFix_ + ";");

			contents.AppendLine(sigma_.build_contents(buildError));
			contents.AppendLine("PARA_SIGMA_FIX=" + SigmaFix_ + ";");

			contents.AppendLine(CalculationViewModel_.build_contents(buildError));

			contents.AppendLine(MarketConsistentCalibrationViewModel_.build_contents(buildError));

            sourceText_ = contents.ToString();

            return sourceText_;
        }

		/// <summary>
		/// NAME and MODEL_TYPE must be present in KeyMap_, and MODEL_TYPE is matched to the enum
		/// ignoring case. A present fix flag must parse as a boolean. Parameters are set before the
		/// calibration settings, and calculations are parsed last.
		/// </summary>
		public override void editor_build()
		{
			Name_ = KeyMap_["NAME"].Value_;
			Model_Type_ = (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);

			R0_.editor_build(KeyMap_);
			R0Fix_ = KeyMap_.ContainsKey("PARA_R0_FIX") ? Convert.ToBoolean(KeyMap_["PARA_R0_FIX"].Value_) : false;

			Alpha_.editor_build(KeyMap_);
			AlphaFix_ = KeyMap_.ContainsKey("PARA_ALPHA_FIX") ? Convert.ToBoolean(KeyMap_["PARA_ALPHA_FIX"].Value_) : false;

			LongTerm_.editor_build(KeyMap_);
			LongTermFix_ = KeyMap_.ContainsKey("PARA_LONGTERM_FIX") ? Convert.ToBoolean(KeyMap_["PARA_LONGTERM_FIX"].Value_) : false;

			Sigma_.editor_build(KeyMap_);
			SigmaFix_ = KeyMap_.ContainsKey("PARA_SIGMA_FIX") ? Convert.ToBoolean(KeyMap_["PARA_SIGMA_FIX"].Value_) : false;

			// The calibration settings come from the same key map as the parameters. A text
			// written without the calibration block keeps the view model's defaults.
			if (KeyMap_.ContainsKey("CALIBRATION_TOOL"))
				MarketConsistentCalibrationViewModel_.editor_build(KeyMap_);

			calculation_parsing();
		}

		/// <summary>
		/// Reads SelectedParameterData_ of a CIR1FModelParameter; any other type makes the as-cast
		/// null and the first access throw. Fix flags are not touched.
		/// </summary>
		public override void setParameter(ModelParameter parameter)
		{
			var parameter_ = parameter as CIR1FModelParameter;

			R0_.Value_ = parameter_.SelectedParameterData_.R0_;
			Alpha_.Value_ = parameter_.SelectedParameterData_.Alpha_;
			LongTerm_.Value_ = parameter_.SelectedParameterData_.LongTerm_;
			Sigma_.Value_ = parameter_.SelectedParameterData_.Sigma_;
		}

        /// <summary>
        /// Copies each ResultValue_ of a CIR1FCalibrationParameterData into the matching reference.
        /// </summary>
        public override void setParameter(CalibrationParameterData parameter)
        {
			var parameter_ = parameter as CIR1FCalibrationParameterData;

			R0_.Value_ = parameter_.R0_.ResultValue_;

			Alpha_.Value_ = parameter_.Alpha_.ResultValue_;

			LongTerm_.Value_ = parameter_.LongTerm_.ResultValue_;

			Sigma_.Value_ = parameter_.Sigma_.ResultValue_;
		}

        /// <summary>
        /// Points every reference at a variable named "None", loads and applies the template named
        /// by JsonParaTemplateName_, and copies the result into the calibration view model last.
        /// </summary>
        public override void load_json_template()
        {
			CIR1FModelParameter modelParam = new CIR1FModelParameter();

			r0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
			alpha_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
			longTerm_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
			sigma_.Value_Ref_ = new ValueVariable() { Name_ = "None" };

			modelParam.load_json_template(JsonParaTemplateName_);
			setParameter(modelParam);
			MarketConsistentCalibrationViewModel_.copyParameter(this);

		}

		/// <summary>
		/// Only ModelType_ is filled in; parameter values are not copied.
		/// </summary>
		public override ModelParameter get_parameter()
		{
			return new CIR1FModelParameter
			{
				ModelType_ = Model_Type_
			};
		}
	}
}
