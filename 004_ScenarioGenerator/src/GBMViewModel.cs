/*
 * Defines the GBM process model used in the scenario editor. The constructor builds named inputs
 * for the initial value, the risk-free curve, the dividend curve and the volatility curve, plus an
 * expectation graph and the allowed calculations. setParent links each input to the scenario's
 * variables section. Values come from the editor key map, a database template, a JSON template or
 * a ModelParameter. build_contents writes the inputs and calculations as a [PROCESS] text block,
 * and a second class plots the expected path for the constant-rate variant.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;

using DatabaseLayer;

using OxyPlot;

namespace ScenarioGenerator
{
	public class GBMViewModel : ProcessModel
	{
		protected ValueRef x0_;
		
		private YieldTsCurve rfCurve_;
		private YieldTsCurve divCurve_;
		protected VolTsCurve volCurve_;
		
		/// <summary>
		/// Each input's Name_ is the key it is written under and read back from. The expectation
		/// graph keeps this instance, so get_graph reads the current inputs each time it is called.
		/// </summary>
		public GBMViewModel()
		{
			BuiltInName_ = "GBM";
			
			SectionName_ = "GBM";
			ProcessModelName_ = "Geometric Brownian Model";
			Model_Type_ = ModelType.GBM;
			MeasureEnum_ = MeasureEnum.Neutral;
			Image_ = System.Windows.Application.Current.TryFindResource("gbm_section_icon") as System.Windows.Media.Imaging.BitmapImage;
			
			X0_ = new DefaultValueRef()
			{
				Name_ = "X0",
				LabelName_ = SystemVariable.LabelName.InitialValue_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_
			};
			
			RfCurve_ = new YieldTsCurve()
			{
				Name_ = "RF",
				LabelName_ = SystemVariable.LabelName.RiskFreeRate_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_
			};
			
			DivCurve_ = new YieldTsCurve()
			{
				Name_ = "DIVIDEND",
				LabelName_ = SystemVariable.LabelName.DividendRate_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_
			};
			
			volCurve_ = new VolTsCurve()
			{
				Name_ = "SIGMA",
				LabelName_ = SystemVariable.LabelName.Volatility_,
				LabelWidth_ = SystemVariable.LabelWidth.LabelWith1_
			};
			
	
			ParameterLineGraph drift = new ParameterLineGraph()
			{
				Name_ = "Expectation",
				ILineGraphView_ = new GBMUnconditionalExpectation(this)
			};
			
			LineGraphViewModel_.ParameterLineGraph_.Add(drift);
			
			// Limits the calculations a user may add to forwards, vanilla and barrier equity
			// options. The three predefined calculations carry the GBM formulas as LaTeX text.
			CalculationViewModel_.AvailableTypes_ = new List<Calculation.CalcType>(){
				Calculation.CalcType.EqForward, 
				Calculation.CalcType.VanillaEqIndexOption,
				Calculation.CalcType.BarrierEqOption
			};
		
			CalculationViewModel_.PredefindedCalculation_ = new List<Calculation>{
				new DriftCalculation(){LatexText_ = LatexFormula.GBM.Drift},
				new SigmaCalculation(){LatexText_ = LatexFormula.GBM.Sigma},
				new RandomZCalculation(){LatexText_ = LatexFormula.GBM.RandomZ}
			};
			
			Description_ = "Continuous-time stochastic process in which the logarithm of the randomly varying quantity follows a Brownian motion (also called a Wiener process) with time-varing drift and sigma.";
		}
		/// <summary>
		/// section.Parent_ must be a ScenarioInfo, or the as cast yields null and the next call
		/// throws. Each input gets the variables section before its refresh call, so the refresh
		/// can find its referenced variable there.
		/// </summary>
		public override void setParent(Section section)
		{
			Parent_ = section;
			VariablesSection variables = (section.Parent_ as ScenarioInfo).variablesSection();
			
			CalculationsSection graph = (section.Parent_ as ScenarioInfo).calculationSection();
		
			CalculationViewModel_.CalculationsSection_ = graph;
			

			x0_.VariablesSection_ = variables;
			x0_.refresh_value_variable();
			
			rfCurve_.VariablesSection_ = variables;
			rfCurve_.refresh_curve_variable();

			divCurve_.VariablesSection_ = variables;
			divCurve_.refresh_curve_variable();
			
			volCurve_.VariablesSection_ = variables;
			volCurve_.refresh_curve_variable();
		}
		
		public ValueRef X0_
		{
			get { return x0_; }
			
			set
			{
				if(x0_ != value)
				{
					x0_ = value;
					RaisePropertyChanged("X0_");
				}
			}
		}		
		
		public YieldTsCurve RfCurve_
		{
			get { return rfCurve_; }
			
			set
			{
				if(rfCurve_ != value)
				{
					rfCurve_ = value;
					RaisePropertyChanged("RfCurve_");
				}
			}
		}

		public YieldTsCurve DivCurve_
		{
			get { return divCurve_; }
			
			set
			{
				if(divCurve_ != value)
				{
					divCurve_ = value;
					RaisePropertyChanged("DivCurve_");
				}
			}
		}
		public VolTsCurve VolCurve_
		{
			get { return volCurve_; }
			
			set
			{
				if(volCurve_ != value)
				{
					volCurve_ = value;
					RaisePropertyChanged("VolCurve_");
				}
			}
		}
		
		public override Control view()
		{
			GBMView view = new GBMView();
				
			view.read_model(this);
			
			return view;
		}	
		
		public override void default_value_build()
		{
		}
		
		/// <summary>
		/// Writes one line each for the header, NAME and MODEL_TYPE, so ModelType.GBM gives
		/// MODEL_TYPE=GBM;. Then come the X0, RF, DIVIDEND and SIGMA blocks and the calculations,
		/// in that order. The text is stored in sourceText_ as well as returned.
		/// </summary>
		public override string build_contents(BuildError buildError)
		{
			default_value_build();
			StringBuilder builder = new StringBuilder();
			
			builder.AppendLine("[PROCESS]");		
			builder.AppendLine("NAME=" + Name_ + ";");
			builder.AppendLine("MODEL_TYPE=" + Model_Type_.ToString().ToUpper()+ ";");		
			builder.AppendLine(X0_.build_contents(buildError));
			builder.AppendLine(RfCurve_.build_contents(buildError));
			builder.AppendLine(DivCurve_.build_contents(buildError));
			builder.AppendLine(volCurve_.build_contents(buildError));
			builder.AppendLine(CalculationViewModel_.build_contents(buildError));

			sourceText_ = builder.ToString();
			
			return sourceText_;
		}
		
		/// <summary>
		/// Enum.Parse ignores case here, so a stored value such as gbm still maps to ModelType.GBM,
		/// while a name that is not in the enum throws. Each input reads its own keys from KeyMap_.
		/// </summary>
		public override void editor_build()
		{
			Name_ = KeyMap_["NAME"].Value_;
			Model_Type_ = (ModelType)System.Enum.Parse(Model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
			X0_.editor_build(KeyMap_);
			RfCurve_.editor_build(KeyMap_);
			DivCurve_.editor_build(KeyMap_);
			volCurve_.editor_build(KeyMap_);
			
			calculation_parsing();
		}
		
		/// <summary>
		/// Loads the stored template row with id GBMNEW, and a zero result from SelectOwn throws.
		/// The template text goes through read_input, and then editor_build fills the inputs from
		/// the key map.
		/// </summary>
		public override void build_new_model()
		{
			clsPROCESS_TEMPLATE_TXT_TB db = new clsPROCESS_TEMPLATE_TXT_TB();
			 
			db.PROCESS_ID = "GBMNEW";
			
			if(db.SelectOwn() == 0)
			{
				throw new Exception("process is no exist");
			}
			read_input(db.PROCESS_TXT);
			editor_build();
		}	
		public void setDriftCurve(List<string> tenor,  InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
		{

		}
		
		/// <summary>
		/// The argument must be a GBMModelParameter, because any other type makes the as cast null
		/// and the first access throws.
		/// </summary>
		public override void setParameter(ModelParameter parameter)
		{
			GBMModelParameter setpara = parameter as GBMModelParameter;
			
			X0_.Value_ = setpara.X0_;
			
			RfCurve_.setCurveData(setpara.RfCurve_.YieldTsCurveData_);
			
			DivCurve_.setCurveData(setpara.DivCurve_.YieldTsCurveData_);
			
			VolCurve_.setCurveData(setpara.VolCurve_.VolTsCurveData_);
		}
		/// <summary>
		/// Each input's reference is replaced by a variable named None, and then the template_gbm
		/// values are loaded and copied in through setParameter.
		/// </summary>
		public override void load_json_template()
		{
			GBMModelParameter para = new GBMModelParameter();
			
			x0_.Value_Ref_ = new ValueVariable()
			{
				Name_ = "None"
			};			
			rfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable()
			{
				Name_ = "None"
			};
			divCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable()
			{
				Name_ = "None"
			};
			volCurve_.VolTsCurve_Ref_ = new VolCurveVariable()
			{
				Name_ = "None"
			};
			para.load_json_template("template_gbm");

	
			setParameter(para);
		}
		
		public override void setParameter(CalibrationParameterData parameter)
		{
			throw new NotImplementedException();
		}
		
		public override double initial_value()
		{
			return X0_.Value_;
		}
		
		public override ModelParameter get_parameter()
		{
			return new GBMModelParameter()
			{
				ModelType_ = Model_Type_
			};
		}
	}	
	
	/// <summary>
	/// Computes x0·exp((rf − div)·t) for the constant-rate GBM model. Each input is taken from its
	/// reference variable when IsRefUsing_ is set.
	/// </summary>
	public class GBMConstUnconditionalExpectation : ProcessModelAnalyticValue
	{
		private GBMConstViewModel ProcessModel_;
		
		public GBMConstUnconditionalExpectation(GBMConstViewModel processModel)
		{
			ProcessModel_ = processModel;
			
		}
		
		/// <summary>
		/// Grid times are dt·i for i from 0 to N−1, so the last point falls at maxYear − dt. For
		/// example, maxYear 10, N 100, x0 100, rf 0.03 and div 0.01 give dt 0.1, and at i 50 (t 5)
		/// the value is 100·e^0.1 ≈ 110.52.
		/// </summary>
		public override List<DataPoint> get_graph(double maxYear)
		{		
			DataPoint[] expectation = new DataPoint[SystemVariable.AnayticValueGridNum_];
			
			double dt = maxYear / Convert.ToDouble(SystemVariable.AnayticValueGridNum_);
			
			double x0 = Convert.ToDouble( ProcessModel_.X0_.IsRefUsing_? ProcessModel_.X0_.Value_Ref_.Value_ : ProcessModel_.X0_.Value_);
			double rf = Convert.ToDouble( ProcessModel_.RF_.IsRefUsing_? ProcessModel_.RF_.Value_Ref_.Value_ : ProcessModel_.RF_.Value_);
			double div = Convert.ToDouble( ProcessModel_.Dividend_.IsRefUsing_? ProcessModel_.Dividend_.Value_Ref_.Value_ : ProcessModel_.Dividend_.Value_);
			
			for(int i = 0; i < SystemVariable.AnayticValueGridNum_; i++)
			{
				expectation[i] = new DataPoint(dt * i, x0 * Math.Exp((rf - div)  * dt * i));
			}

			return new List<DataPoint>(expectation);
		}	
	}

}
