/*
 * Holds a GBM local-volatility process model made of a start value X0, a risk-free curve, a
 * dividend curve and a volatility surface, plus the inherited calculation view model.
 * build_contents writes these as a [PROCESS] block, and editor_build reads the same keys back from
 * KeyMap_, with each part handling its own keys. setParent connects the parts to the parent
 * scenario's variables and calculations. Values can also come from a JSON template or from a
 * GBMLocalVolModelParameter through setParameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Windows;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MahApps.Metro.Controls;
using System.Windows.Controls;

using InsuranceHedge;
using OxyPlot;
using System.Windows.Media.Animation;

namespace ScenarioGenerator
{
    public class GBMLocalVolViewModel : ProcessModel
    {
        #region Value
        protected ValueRef x0_;
        protected YieldTsCurve rfCurve_;
        protected YieldTsCurve divCurve_;
        private VolTsSurface volSurface_;
        #endregion
        #region Constructor
        public GBMLocalVolViewModel()
        {
            BuiltInName_ = "GBMLocalVol";
            SectionName_ = "GBMLocalvol";
            ProcessModelName_ = "Geometric Brownian Model(LocalVol)";

            Model_Type_ = ModelType.GBM_LocalVol;
            MeasureEnum_ = MeasureEnum.Neutral;

            // TryFindResource gives null when the key is missing, and the as cast gives null for
            // any other type, so Image_ may be null.
            Image_ = Application.Current.TryFindResource("gbm_local_section_icon") as System.Windows.Media.Imaging.BitmapImage;

            X0_ = new ValueRef() { Name_ = "X0" };
            rfCurve_ = new YieldTsCurve() { Name_ = "RF" }; //rf
            divCurve_ = new YieldTsCurve() { Name_ = "DIVIDEND" }; //div
            volSurface_ = new VolTsSurface() { Name_ = "SIGMA" };   //vol
        }
        #endregion
        public override void setParent(Section section)
        {
            Parent_ = section;
            // The section's parent must be a ScenarioInfo; otherwise the as cast gives null and
            // this call throws a NullReferenceException.
            VariablesSection variablesSection = (section.Parent_ as ScenarioInfo).variablesSection();
            CalculationsSection calculationsSection = (section.Parent_ as ScenarioInfo).calculationSection();

            CalculationViewModel_.CalculationsSection_ = calculationsSection;
            // Each part gets the variables section just before its refresh call, so the refresh
            // runs with this scenario's variables.
            x0_.VariablesSection_ = variablesSection;
            x0_.refresh_value_variable();

            rfCurve_.VariablesSection_ = variablesSection;
            rfCurve_.refresh_curve_variable();

            divCurve_.VariablesSection_ = variablesSection;
            divCurve_.refresh_curve_variable();

            volSurface_.VariablesSection_ = variablesSection;
            volSurface_.refresh_curve_variable();
        }
        #region Property
        public ValueRef X0_
        {
            get { return x0_; }
            set
            {
                // The change event fires only when a different object is assigned, not when the
                // same one is set again.
                if (x0_ != value)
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
                if (rfCurve_ != value)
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
                if (divCurve_ != value)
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
                if (volSurface_ != value)
                {
                    volSurface_ = value;
                    RaisePropertyChanged("VolSurface_");
                }
            }
        }
        #endregion

        #region Method
        public override Control view()
        {
            GBMLocalVolView view = new GBMLocalVolView();
            view.read_model(this);

            return view;
        }

        public override void default_value_build()
        {

        }
        /// <summary>
        /// Each part's block follows its own line, and AppendLine adds a line break after each.
        /// MODEL_TYPE is the enum name in upper case, so GBM_LocalVol is written as GBM_LOCALVOL.
        /// The text is also kept in sourceText_.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            default_value_build();
            StringBuilder strBuilder = new StringBuilder();


            strBuilder.AppendLine("[PROCESS]");
            strBuilder.AppendLine("NAME=" + Name_ + ";");
            strBuilder.AppendLine("MODEL_TYPE=" + model_Type_.ToString().ToUpper() + ";");
            strBuilder.AppendLine(X0_.build_contents(buildError));
            strBuilder.AppendLine(RfCurve_.build_contents(buildError));
            strBuilder.AppendLine(DivCurve_.build_contents(buildError));
            strBuilder.AppendLine(volSurface_.build_contents(buildError));
            strBuilder.AppendLine(CalculationViewModel_.build_contents(buildError));

            sourceText_ = strBuilder.ToString();
            return sourceText_;
        }
        public string longTerm_value_build()
        {
            StringBuilder strBuilder = new StringBuilder();

            return strBuilder.ToString();
        }
        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            // Parsing ignores case, so the GBM_LOCALVOL written by build_contents maps back to
            // GBM_LocalVol. A name that is not in ModelType throws an ArgumentException.
            this.Model_Type_ = (ModelType)Enum.Parse(model_Type_.GetType(), KeyMap_["MODEL_TYPE"].Value_, true);

            X0_.editor_build(KeyMap_);
            RfCurve_.editor_build(KeyMap_);
            DivCurve_.editor_build(KeyMap_);
            volSurface_.editor_build(KeyMap_);

            calculation_parsing();
        }
        public override void build_new_model()
        {
            DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB tb = new DatabaseLayer.clsPROCESS_TEMPLATE_TXT_TB();
            tb.PROCESS_ID = "GBMNEW";
            // A SelectOwn result of 0 is treated as no template row for GBMNEW and stops with an
            // exception before anything is read.
            if (tb.SelectOwn() == 0)
            {
                throw new Exception("process is no exist");
            }
            // The template text goes through read_input before editor_build reads KeyMap_ into the
            // fields.
            read_input(tb.PROCESS_TXT);
            editor_build();

        }

        public void setDriftCurve(List<string> tenor, InsuranceHedge.MarketDataViewModel.CurveData.ThisData data)
        {
        }
        #region LOAD JSON
        public override void setParameter(ModelParameter parameter)
        {
            // The as cast gives null for any other parameter type, which then throws a
            // NullReferenceException on the next line.
            var gbmLocalVolModelParameter = parameter as GBMLocalVolModelParameter;
            X0_.Value_ = gbmLocalVolModelParameter.X0_;
            RfCurve_.setCurveData(gbmLocalVolModelParameter.RfCurve_.YieldTsCurveData_);
            DivCurve_.setCurveData(gbmLocalVolModelParameter.DivCurve_.YieldTsCurveData_);
            volSurface_.setSurfaceData(gbmLocalVolModelParameter.VolSurface_);
        }
        public override void load_json_template()
        {
            GBMLocalVolModelParameter parameter = new GBMLocalVolModelParameter();

            // Each part's reference is reset to a variable named None before the template values
            // are applied.
            x0_.Value_Ref_ = new ValueVariable() { Name_ = "None" };
            rfCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable() { Name_ = "None" };
            divCurve_.YieldTsCurve_Ref_ = new YieldCurveVariable { Name_ = "None" };
            volSurface_.VolTsSurface_Ref_ = new VolSurfaceVariable { Name_ = "None" };

            parameter.load_json_template("template_gbmlocalvol");
            setParameter(parameter);
        }

        #endregion

        #endregion
        public override void setParameter(CalibrationParameterData parameter)
        {
            // This model does not accept calibration parameter data.
            throw new NotSupportedException();
        }
        public override double initial_value()
        {
            return X0_.Value_;
        }
        public override ModelParameter get_parameter()
        {
            // Only ModelType_ is set here, so the returned object carries no X0, curve or surface
            // values from this model.
            GBMLocalVolModelParameter parameter = new GBMLocalVolModelParameter();
            parameter.ModelType_ = model_Type_;

            return parameter;
        }
    }
}
