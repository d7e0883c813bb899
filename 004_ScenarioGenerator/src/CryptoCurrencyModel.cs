/*
 * Defines a two-factor process model with seven parameters (X0, RF_X, SIGMA_X, P0, RF_P, SIGMA_P,
 * RHO), each held as a ValueRef that can be bound to scenario variables. setParent must run once
 * the model sits under a scenario, because it wires every parameter and the calculation view model
 * to that scenario's variables and calculations sections. build_contents writes the parameters as
 * a [PROCESS] text block, and editor_build reads the same seven back from KeyMap_, so both must
 * list the same parameters. load_json_template fills the values from a named JSON template through
 * setParameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using InsuranceHedge;
using static InsuranceHedge.MarketDataViewModel.CurveData;

namespace ScenarioGenerator
{
	/// <summary>
	/// Description of CryptoCurrencyModel.
	/// </summary>
	/// 
	public class CryptoCurrencyModel : ProcessModel
	{
		/// <summary>
		/// Backing fields for the seven parameters; the constructor assigns them through the
		/// matching properties.
		/// </summary>
		protected ValueRef x0_;
		private ValueRef rf_x_;
		protected ValueRef sigma_x_;
		protected ValueRef p0_;
		private ValueRef rf_p_;
		protected ValueRef sigma_p_;
		protected ValueRef rho_;

		public CryptoCurrencyModel() {
			BuiltInName_ = "CryptoCurrency";
			SectionName_ = "CryptoCurrency";
			
			ProcessModelName_ = "CryptoCurrency Model";
			Model_Type_ = ProcessModel.ModelType.CryptoCurrency;
			MeasureEnum_ = MeasureEnum.Neutral;
			// Overrides the base constructor's default of 1.
			Factor_ = 2;

			// TryFindResource returns null for a missing key and the as cast gives null for a
			// non-bitmap resource, so Image_ can be null.
			Image_ = Application.Current.TryFindResource("heston_section_icon") as BitmapImage;

			// X0 and P0 use DefaultValueRef, while the other five parameters use RateValueRef.
			X0_ = new DefaultValueRef { Name_ = "X0", LabelName_ = SystemVariable.LabelName.InitialValue_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
			P0_ = new DefaultValueRef { Name_ = "P0", LabelName_ = SystemVariable.LabelName.Confidence_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
			RF_X_ = new RateValueRef { Name_ = "RF_X", LabelName_ = SystemVariable.LabelName.RiskFreeRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
			Sigma_X_ = new RateValueRef { Name_ = "SIGMA_X", LabelName_ = SystemVariable.LabelName.Volatility_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
			RF_P_ = new RateValueRef { Name_ = "RF_P", LabelName_ = SystemVariable.LabelName.RiskFreeRate_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
			Sigma_P_ = new RateValueRef { Name_ = "SIGMA_P", LabelName_ = SystemVariable.LabelName.Volatility_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };
			Rho_ = new RateValueRef { Name_ = "RHO", LabelName_ = SystemVariable.LabelName.Correlation_, LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_ };

			//add valid test calculation.
			CalculationViewModel_.PredefindedCalculation_.Add(new RandomZ2Calculation());
			CalculationViewModel_.PredefindedCalculation_.Add(new ValueX1Calculation());
			CalculationViewModel_.PredefindedCalculation_.Add(new ValueX2Calculation());

			Description_ = "A confidence-based model for asset and derivative prices in the bitcoin market";
		}

		public override void setParent(Section section) {
			Parent_ = section;

			// Parent_.Parent_ is cast to ScenarioInfo, so the section passed in must have a
			// ScenarioInfo as its parent or the cast throws InvalidCastException.
			VariablesSection vs = ((ScenarioInfo)(Parent_.Parent_)).variablesSection();
			CalculationsSection cs = ((ScenarioInfo)(Parent_.Parent_)).calculationSection();
			CalculationViewModel_.CalculationsSection_ = cs;

			// Each parameter is given the variables section first and refreshed second, in the
			// same order for all seven.
			x0_.VariablesSection_ = vs;
			x0_.refresh_value_variable();

			rf_x_.VariablesSection_ = vs;
			rf_x_.refresh_value_variable();

			sigma_x_.VariablesSection_ = vs;
			sigma_x_.refresh_value_variable();

			p0_.VariablesSection_ = vs;
			p0_.refresh_value_variable();

			rf_p_.VariablesSection_ = vs;
			rf_p_.refresh_value_variable();

			sigma_p_.VariablesSection_ = vs;
			sigma_p_.refresh_value_variable();

			rho_.VariablesSection_ = vs;
			rho_.refresh_value_variable();
		}

		/// <summary>
		/// The setter raises PropertyChanged only when a different reference is assigned; the other
		/// six parameter properties follow the same pattern.
		/// </summary>
		public ValueRef X0_ {
			get {
				return x0_;
			}
			set {
				if (x0_ != value) {
					x0_ = value;
					RaisePropertyChanged("X0_");
				}
			}
		}

		public ValueRef RF_X_ {
			get {
				return rf_x_;
			}
			set {
				if (rf_x_ != value) {
					rf_x_ = value;
					RaisePropertyChanged("RF_X_");
				}
			}
		}

		public ValueRef Sigma_X_ {
			get {
				return sigma_x_;
			}
			set {
				if (sigma_x_ != value) {
					sigma_x_ = value;
					RaisePropertyChanged("Sigma_X_");
				}
			}
		}

		public ValueRef P0_ {
			get {
				return p0_;
			}
			set {
				if (p0_ != value) {
					p0_ = value;
					RaisePropertyChanged("P0_");
				}
			}
		}

		public ValueRef RF_P_ {
			get {
				return rf_p_;
			}
			set {
				if (rf_p_ != value) {
					rf_p_ = value;
					RaisePropertyChanged("RF_P_");
				}
			}
		}

		public ValueRef Sigma_P_ {
			get {
				return sigma_p_;
			}
			set {
				if (sigma_p_ != value) {
					sigma_p_ = value;
					RaisePropertyChanged("Sigma_P_");
				}
			}
		}

		public ValueRef Rho_ {
			get {
				return rho_;
			}
			set {
				if (rho_ != value) {
					rho_ = value;
					RaisePropertyChanged("Rho_");
				}
			}
		}

		public override System.Windows.Controls.Control view() {
			CryptoCurrencyView gbmview = new CryptoCurrencyView();
			gbmview.setViewModel(this);
			return gbmview;
		}

		public override void default_value_build() {
		}

		/// <summary>
		/// Writes the header, NAME and the upper-cased MODEL_TYPE (CryptoCurrency becomes
		/// CRYPTOCURRENCY), then one block per parameter in a fixed order and then the
		/// calculations. All parts share the same BuildError, and the text is also kept in
		/// sourceText_.
		/// </summary>
		public override string build_contents(BuildError buildError) {
			default_value_build();
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			text.AppendLine("[PROCESS]");
			text.AppendLine("NAME=" + Name_ + ";");
			text.AppendLine("MODEL_TYPE=" + Model_Type_.ToString().ToUpper() + ";");
			text.AppendLine(x0_.build_contents(buildError));
			text.AppendLine(rf_x_.build_contents(buildError));
			text.AppendLine(sigma_x_.build_contents(buildError));
			text.AppendLine(p0_.build_contents(buildError));
			text.AppendLine(rf_p_.build_contents(buildError));
			text.AppendLine(sigma_p_.build_contents(buildError));
			text.AppendLine(rho_.build_contents(buildError));

			text.AppendLine(CalculationViewModel_.build_contents(buildError));
			sourceText_ = text.ToString();
			return sourceText_;
		}
		
		public string longTerm_value_build() {
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			return text.ToString();
		}

		/// <summary>
		/// MODEL_TYPE is parsed with ignoreCase true, so the upper-cased CRYPTOCURRENCY written by
		/// build_contents maps back to ModelType.CryptoCurrency.
		/// </summary>
		public override void editor_build() {
			Name_ = KeyMap_["NAME"].Value_;
			Model_Type_ = (ModelType)Enum.Parse(Model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
			X0_.editor_build(KeyMap_);
			RF_X_.editor_build(KeyMap_);
			Sigma_X_.editor_build(KeyMap_);
			P0_.editor_build(KeyMap_);
			RF_P_.editor_build(KeyMap_);
			Sigma_P_.editor_build(KeyMap_);
			Rho_.editor_build(KeyMap_);
			// calculation_parsing reads Parent_.Parent_, so the model must already have a parent
			// at this point.
			calculation_parsing();
		}
		
		public override void build_new_model() {
			
		}

		#region SectionInterface 구현
		

		public void setRfCurve(List<String> tenor, ThisData data) {

		}
		
		public void setDivCurve(List<String> tenor, ThisData data) {

		}

		#endregion SectionInterface 구현

		/// <summary>
		/// The as cast yields null for any other parameter type, and the first dereference would
		/// then throw, so callers must pass a CryptoCurrencyModelParameter; its
		/// SelectedParameterData_ values are copied into each parameter's Value_.
		/// </summary>
		public override void setParameter(ModelParameter parameter) {
			CryptoCurrencyModelParameter heson_parameter = parameter as CryptoCurrencyModelParameter;
			X0_.Value_ = heson_parameter.SelectedParameterData_.X0_;
			P0_.Value_ = heson_parameter.SelectedParameterData_.P0_;
			RF_X_.Value_ = heson_parameter.SelectedParameterData_.Rf_X_;
			Sigma_X_.Value_ = heson_parameter.SelectedParameterData_.Sigma_X_;
			RF_P_.Value_ = heson_parameter.SelectedParameterData_.Rf_P_;
			Sigma_P_.Value_ = heson_parameter.SelectedParameterData_.Sigma_P_;
			Rho_.Value_ = heson_parameter.SelectedParameterData_.Rho_;
		}

		/// <summary>
		/// Each parameter's reference is reset to a variable named None before the template is
		/// loaded, and setParameter then copies the template's selected data into the parameters.
		/// </summary>
		public override void load_json_template() {
			CryptoCurrencyModelParameter heston_parameter = new CryptoCurrencyModelParameter();

			x0_.Value_Ref_ = new ValueVariable { Name_ = "None" };
			p0_.Value_Ref_ = new ValueVariable { Name_ = "None" };
			rf_x_.Value_Ref_ = new ValueVariable { Name_ = "None" };
			sigma_x_.Value_Ref_ = new ValueVariable { Name_ = "None" };
			rf_p_.Value_Ref_ = new ValueVariable { Name_ = "None" };
			sigma_p_.Value_Ref_ = new ValueVariable { Name_ = "None" };
			rho_.Value_Ref_ = new ValueVariable { Name_ = "None" };

			heston_parameter.load_json_template("template_crypto");
			
			setParameter(heston_parameter);
		}

		public override void setParameter(CalibrationParameterData parameter) {
		}

		/// <summary>
		/// The model's starting value is X0's current value.
		/// </summary>
		public override double initial_value() {
			return X0_.Value_;
		}

		/// <summary>
		/// Only the model type is set on the returned parameter; no current parameter values are
		/// copied into it.
		/// </summary>
		public override ModelParameter get_parameter() {
			CryptoCurrencyModelParameter ret = new CryptoCurrencyModelParameter();
			ret.ModelType_ = this.model_Type_;
			return ret;
		}
	}
}
