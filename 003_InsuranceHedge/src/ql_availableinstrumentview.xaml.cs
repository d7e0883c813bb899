/*
 * Defines four barrier option variants: up-and-out call, up-and-in call, down-and-out put and
 * down-and-in put. Each passes its own FP_MASTER type code to QL_BarrierOption, together with the
 * barrier, the rebate and the date read from the exercise object. They add no behaviour beyond
 * choosing that code.
 */
using DatabaseLayer;
using QLNet;

namespace InsuranceHedge
{
    public class QL_UpOutCall : QL_BarrierOption
    {
        /// <summary>
        /// Only ExerciseDate_ is passed on, so a null europeanExercise throws
        /// NullReferenceException in the base call.
        /// </summary>
        public QL_UpOutCall(double barrier, double rebate, QL_EuropeanExercise europeanExercise)
                : base(clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FP_MASTER_3100_QL_UPOUTCALL, barrier, rebate, europeanExercise.ExerciseDate_)
        {
        }
    }

    public class QL_UpInCall : QL_BarrierOption
    {
        public QL_UpInCall(double barrier, double rebate, QL_EuropeanExercise europeanExercise)
                : base(clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FP_MASTER_3110_QL_UPINCALL, barrier, rebate, europeanExercise.ExerciseDate_)
        {
        }
    }

    public class QL_DownOutPut : QL_BarrierOption
    {
        public QL_DownOutPut(double barrier, double rebate, QL_EuropeanExercise europeanExercise)
                : base(clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FP_MASTER_3120_QL_DOWNOUTPUT, barrier, rebate, europeanExercise.ExerciseDate_)
        {
        }
    }

    public class QL_DownInPut : QL_BarrierOption
    {
        public QL_DownInPut(double barrier, double rebate, QL_EuropeanExercise europeanExercise)
                : base(clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FP_MASTER_3130_QL_DOWNINPUT, barrier, rebate, europeanExercise.ExerciseDate_)
        {
        }
    }
}
