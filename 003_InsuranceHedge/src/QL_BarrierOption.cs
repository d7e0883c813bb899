/*
 * Defines a barrier-option instrument, its pricing-result containers and the engine base classes.
 * QL_BarrierOption holds the deal terms, writes them as a keyed text block and builds its own
 * view. When no engine is set, view() creates an analytic barrier engine on a constant GBM
 * process. Each engine derives from QL_PricingEngine, whose constructor creates the results
 * object, so every engine owns one. read_result refills that object from stored result rows for a
 * date and calculation type.
 */
using QLNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using DatabaseLayer;
using System.Data;

namespace InsuranceHedge
{
    public class QL_Instrument
    {
        
        public QL_Instrument()
        {
            
        }

        /// <summary>
        /// A shared result holder. NPV_, CalcDate_ and a name-to-value dictionary are exposed to
        /// the result view through IView.
        /// </summary>
        public class Results : IPricingResults, IView
        {
            public Results()
            {
                this.NPV_ = 99;
                AdditionalResults_= new Dictionary<string, object>();
                AdditionalResults_.Add("testDouble", 10.0);
                AdditionalResults_.Add("testString", "StrValue");
            }

            public double NPV_
            {
                get; set;
            }

            public DateTime CalcDate_
            {
                get; set;
            }
            public Dictionary<string, object> AdditionalResults_
            {
                get;  set;
            }

            /// <summary>
            /// Selects rows by instrument, yyyyMMdd reference date and calculation type, then
            /// replaces the dictionary contents. Column 2 becomes the key and column 3 a double
            /// value. A repeated key makes Add throw. NPV_ and CalcDate_ are left unchanged.
            /// </summary>
            public virtual void load_db_result(DateTime calcDate, string instID, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
            {
                clsRESULTS_CALC_LIST_TB greekDB = new clsRESULTS_CALC_LIST_TB();
                greekDB.INSTRUMENT_ID = instID;
                greekDB.REF_DT = calcDate.ToString("yyyyMMdd");
                greekDB.CALCULATE_TYP =(int) calcType;


                this.AdditionalResults_.Clear();

                foreach (DataRow dr in greekDB.Select().Select())
                {
                    AdditionalResults_.Add(Convert.ToString(dr[2]), Convert.ToDouble(dr[3]));
                }

            }

            public virtual void reset()
            {
                AdditionalResults_.Clear();
            }


            public virtual  Control view()
            {
                QL_ResultView v = new QL_ResultView();
                v.set_result(this);
                return v;
            }
        }

    }
    public class QL_BarrierOption : IWriteStrDb , IView
    {

        /// <summary>
        /// Defaults: barrier 1.2 for the two europeanDown call types, 0.8 for every other type,
        /// rebate 0.02 and full participation. The exercise date stays at DateTime.MinValue.
        /// </summary>
        public QL_BarrierOption(clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type barrierType)
        {
            type_ = barrierType;
            if (barrierType == clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.QL_BarrierOption_europeanDownIn_call   || barrierType == clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.QL_BarrierOption_europeanDownOut_call)
            {
                barrier_ = 1.2;
            }
            else
            {
                barrier_ = 0.8;
            }
            rebate_ = 0.02;
            partyRate_ = 1.0;
        }
        /// <summary>
        /// Unlike the one-argument constructor, this one takes every term from the caller. The
        /// strike stays 0 until Strike_ is set.
        /// </summary>
        public QL_BarrierOption(clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type barrierType, double barrier, double rebate, DateTime exdate)
        {
            type_ = barrierType;
            barrier_ = barrier;
            rebate_ = rebate;
            exerciseDate_ = exdate;
            partyRate_ = 1.0;

        }

        /// <summary>
        /// Needs an engine to be present. view() creates one if none has been assigned.
        /// </summary>
        public void read_result(DateTime calcDate, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType)
        {
            ql_PricingEngine_.Results_.load_db_result(calcDate, INSTRUMENT_ID_,calcType);
        }
        public string INSTRUMENT_ID_ { get; set; }
        /// <summary>
        /// Adds nothing to the base. It exists as the concrete result type that Engine's generic
        /// base instantiates.
        /// </summary>
        public class Results : QL_Instrument.Results
        {
            public Results() : base()
            {
            }
        }



        public abstract class Engine : QL_PricingEngine<Results>
        {

            /// <summary>
            /// A static list shared by all engines that names the one engine type offered for
            /// barrier options.
            /// </summary>
            public static List<QL_Engine.Type> AvailableEngineTypes_ = new List<QL_Engine.Type>() {
                QL_Engine.Type.QL_AnalyticBarrierEngine
            };
        }

        private Engine ql_PricingEngine_;
        public Engine QL_PricingEngine_ { get { return ql_PricingEngine_; } set { if (ql_PricingEngine_ != value) { ql_PricingEngine_ = value; } } }

        clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type type_;
        public clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type Type_
        {
            get
            {
                return type_;
            }
            set
            {
                if (type_ != value) { type_ = value; }
            }
        }

        double barrier_;
        public double Barrier_
        {
            get { return barrier_; }
            set { if (barrier_ != value) { barrier_ = value; } }
        }
        double rebate_;
        public double Rebate_
        {
            get { return rebate_; }
            set { if (rebate_ != value) { rebate_ = value; } }
        }

        double partyRate_;
        public double PartyRate_
        {
            get { return partyRate_; }
            set { if (partyRate_ != value) { partyRate_ = value; } }
        }

        double strike_;
        public double Strike_
        {
            get { return strike_; }
            set { if (strike_ != value) { strike_ = value; } }
        }

        DateTime exerciseDate_;
        public DateTime ExerciseDate_
        {
            get { return exerciseDate_; }
            set { if (exerciseDate_ != value) { exerciseDate_ = value; } }
        }

    

        public void calculate()
        {
        }

        /// <summary>
        /// Writes a bracketed header and then one KEY=value; line per term. The doubles use the
        /// current culture's format, and an unset exercise date prints as 00010101.
        /// </summary>
        public void write_str_db(StringBuilder sb)
        {
            sb.AppendLine("[BARRIEROPTION]");
            sb.AppendLine("INSTRUMENT_ID=" + INSTRUMENT_ID_ +";");
            sb.AppendLine("TYPE=" + type_.ToString()+";");
            sb.AppendLine("BARRIER=" + barrier_.ToString()+";");
            sb.AppendLine("REBATE=" + rebate_.ToString()+";");
            sb.AppendLine("PARTYRATE=" + partyRate_.ToString()+";");
            sb.AppendLine("STRIKE=" + strike_.ToString()+";");
            sb.AppendLine("EXERCISEDATE=" + exerciseDate_.ToString("yyyyMMdd")+";");
        }


        /// <summary>
        /// The instrument is handed to the view before the engine, and the engine is created here
        /// only if none exists. Setting it on the field means the default persists for later
        /// read_result calls.
        /// </summary>
        public Control view()
        {
            QL_BarrierOptionView barrierOptionView = new QL_BarrierOptionView();
            barrierOptionView.setInst(this);
            if(ql_PricingEngine_==null)
                ql_PricingEngine_= new QL_AnalyticBarrierEngine( new InsuranceHedge.QL_ConstantGBMProcess(1.0,0.03,0.3));

            barrierOptionView.setEngine(ql_PricingEngine_ );
            barrierOptionView.load_available_engine();
            return barrierOptionView;
        }
    }




    /// <summary>
    /// Common base for pricing engines. It carries the instrument id, a results object,
    /// serialization and a view, and the results object's concrete type is fixed by
    /// QL_PricingEngine.
    /// </summary>
    public abstract class QL_Engine : IWriteStrDb , IView
    {
        public enum Type
        {
            QL_AnalyticBarrierEngine
        }
        public string INSTRUMENT_ID_ { get; set; }
        public  IPricingResults Results_ { get; set; }

        

        public abstract void write_str_db(StringBuilder sb);
        public abstract Control view();

    }

    /// <summary>
    /// The new() constraint is what allows the constructor to create the ResultsType instance for
    /// Results_.
    /// </summary>
    public abstract class QL_PricingEngine<ResultsType> : QL_Engine where ResultsType : IPricingResults,new()
    {
        public QL_PricingEngine() :base()
        {
            Results_ = new ResultsType();
        }

    }




}
