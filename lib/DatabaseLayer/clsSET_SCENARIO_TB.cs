/*
 * Maps rows of table SET_SCENARIO, which has string codes, an int FP_MASTER_TYP and five double
 * columns; the values live in the base class's dictionary, keyed by property name.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table SET_SCENARIO.</summary>
    public class clsSET_SCENARIO_TB : clsTB_Base<clsSET_SCENARIO_TB>
    {
        public string SCENARIO_CD { get { return Get<string>(); } set { Set(value); } }
        public int FP_MASTER_TYP { get { return Get<int>(); } set { Set(value); } }
        public string CURVE_CD { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Unassigned doubles read as 0.0, and Insert writes them as 0.0 because it takes every
        /// column's current value.
        /// </summary>
        public double PARALLEL_SHIFT_UNIT { get { return Get<double>(); } set { Set(value); } }
        public double HUMP_SHIFT_UNIT { get { return Get<double>(); } set { Set(value); } }
        public double HUMP_CENTER_T { get { return Get<double>(); } set { Set(value); } }
        public double STEEPEN_SHIFT_UNIT { get { return Get<double>(); } set { Set(value); } }
        public double STEEPEN_CENTER_T { get { return Get<double>(); } set { Set(value); } }
    }
}
