using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;

using DatabaseLayer;
using MahApps.Metro.IconPacks;

using OxyPlot;

namespace ScenarioGenerator
{
	public class CEVLocalVolViewModel : ProcessModel
	{
		protected ValueRef x0_;
		
		private YieldTsCurve rfCurve_;
		private YieldTsCurve divCurve_;
		private VolTsSurface volSurface_;
	
		
		protected ValueRef leverage_;
		
		
		public CEVLocalVolViewModel()
		{
			BuiltInName_ = "CEVLocalVol";
			SectionName_ = "CEVLocalVol";
			ProcessModelName_ = "Constant Elasticity Variance Model(LocalVol)";
			Model_Type_ = ModelType.CEV_LocalVol;
			MeasureEnum_ = MeasureEnum.Neutral;
			Image_ = System.Windows.Application.Current.TryFindResource("cev_local_section_icon") as System.Windows.Media.Imaging.BitmapImage;
	
			RfCurve_ = new YieldTsCurve()
			{
				Name_ = "RF",
			};
			DivCurve_ = new YieldTsCurve()
			{
				Name_ = "DIVIDEND",
			};
			volSurface_ = new VolTsSurface()
			{
				Name_ = "SIGMA",		
			};
		}
			
		public override void setParent(Section section)
		{
			Parent_ = section;
			// section.Parent_ must be a ScenarioInfo. Any other parent makes the as-cast null, and
			// this call then throws.
			VariablesSection variables = (section.Parent_ as ScenarioInfo).variablesSection();

			CalculationsSection graph = (section.Parent_ as ScenarioInfo).calculationSection();
		
			CalculationViewModel_.CalculationsSection_ = graph;
			
			// Each input gets the variables section before its refresh call, so the refresh works
			// against this scenario's variables.
			x0_.VariablesSection_ = variables;
			x0_.refresh_value_variable();
			
			rfCurve_.VariablesSection_ = variables;
			rfCurve_.refresh_curve_variable();

			divCurve_.VariablesSection_ = variables;
			divCurve_.refresh_curve_variable();

			volSurface_.VariablesSection_ = variables;
			volSurface_.refresh_curve_variable();
			
			leverage_.VariablesSection_ = variables;
			leverage_.refresh_value_variable();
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
		
		public VolTsSurface VolSurface_
		{
			get { return volSurface_; }
			
			set
			{
				if(volSurface_ != value)
				{
					volSurface_ = value;
					RaisePropertyChanged("VolSurface_");
				}
			}
		}
		
		public ValueRef Leverage_
		{
			get { return leverage_; }
			
			set
			{
				if(leverage_ != value)
				{
					leverage_ = value;
					RaisePropertyChanged("Leverage_");
				}
			}
		}
		
		public override Control view()
		{
			CEVLocalVolView view = new CEVLocalVolView();
				
			view.read_model(this);
			
			return view;
		}	
		
		public override void default_value_build()
		{
		}
		
		public override string build_contents(BuildError buildError)
		{
			default_value_build();
			StringBuilder builder = new StringBuilder();
			
			builder.AppendLine("[PROCESS]");		
			builder.AppendLine("NAME=" + dp + ";");
			// The type is written in upper case. editor_build parses it back with case ignored, so
			// the text maps back to the same enum value.
			builder.AppendLine("MODEL_TYPE=" + Model_Type_.ToString().ToUpper() + ";");		
			builder.AppendLine(X0_.build_contents(buildError));
			builder.AppendLine(RfCurve_.build_contents(buildError));
			builder.AppendLine(DivCurve_.build_contents(buildError));
			builder.AppendLine(volSurface_.build_contents(buildError));
			builder.AppendLine(Leverage_.build_contents(buildError));
			builder.AppendLine(CalculationViewModel_.build_contents(buildError));

			sourceText_ = builder.ToString();
			
			return sourceText_;
		}
		
		public string longTerm_value_build()
		{
			StringBuilder builder = new StringBuilder();
			
			return builder.ToString();
		}
		
		public override void editor_build()
		{
			Name_ = KeyMap_["NAME"].Value_;
			// Throws if MODEL_TYPE names no ModelType member.
			Model_Type_ = (ModelType)System.Enum.Parse(Model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);
			X0_.editor_build(KeyMap_);
			RfCurve_.editor_build(KeyMap_);
			DivCurve_.editor_build(KeyMap_);
			volSurface_.editor_build(KeyMap_);
			Leverage_.editor_build(KeyMap_);
			calculation_parsing();
		}
		
		public override void build_new_model()
		{
			clsPROCESS_TEMPLATE_TXT_TB db = new clsPROCESS_TEMPLATE_TXT_TB();
			 
			db.PROCESS_ID = "CEVLOCALVOLNEW";
			
			// A SelectOwn result of 0 means there is no template row for this ID. An exception is
			// raised before any input is touched.
			if(db.SelectOwn() == 0)
			{
				throw new Exception("process is no exist");
			}
			// editor_build reads every field from KeyMap_, so it has to follow read_input.
			read_input(db.PROCESS_TXT);
			editor_build();
		}	
		
		public void setDriftCurve(List<string> tenor,  InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
		{

		}
				
		public override void setParameter(ModelParameter parameter)
		{
			// A null or differently typed argument falls back to a new CEVLocalVolModelParameter
			// instead of throwing.
			CEVLocalVolModelParameter setpara = parameter as CEVLocalVolModelParameter ?? new CEVLocalVolModelParameter();
			
			X0_.Value_ = setpara.X0_;
			
			RfCurve_.setCurveData(setpara.RfCurve_.YieldTsCurveData_);
			
			DivCurve_.setCurveData(setpara.DivCurve_.YieldTsCurveData_);
			
			volSurface_.setSurfaceData(setpara.VolSurface_);
			Leverage_.Value_ = setpara.Leverage_;
		}
		public override void load_json_template()
		{
			CEVLocalVolModelParameter para = new CEVLocalVolModelParameter();
			
			// Links to shared variables are replaced by a variable named "None" before the
			// template values are applied.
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
			volSurface_.VolTsSurface_Ref_ = new VolSurfaceVariable()
			{
				Name_ = "None"
			};			
			// The values come from the stored template named "template_cevlocalvol".
			para.load_json_template("template_cevlocalvol");

	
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
		
		/// <summary>
		/// Only the model type is carried. No input values are copied into the returned parameter.
		/// </summary>
		public override ModelParameter get_parameter()
		{
			return new CEVLocalVolModelParameter()
			{
				ModelType_ = Model_Type_
			};
		}
	}
}
