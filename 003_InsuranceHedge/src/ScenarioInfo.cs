/*
 * Describes a curve-shift scenario whose parameters sit in a clsSET_SCENARIO_TB row in DAO_, and
 * turns them into a rate shift at time t. The factory methods set DAO_; the bare constructor
 * leaves it null.
 */
using System;
using System.Collections.Generic;

using DatabaseLayer;


namespace InsuranceHedge {
  public class ScenarioInfo {

    public ScenarioInfo() {
      evalCurveShiftMap_ = new Dictionary<string, CurveShift>();
      discountCurveShiftMap_ = new Dictionary<string, CurveShift>();
    }

    /// <summary>
    /// Throws NullReferenceException while DAO_ is unset.
    /// </summary>
    public string ScenarioCode_ {
      get { return DAO_.SCENARIO_CD; }
    }

    public string ScenarioName_ { get; set; }

    public double CalcPrice_ { get; set; }

    /// <summary>
    /// Dictionary(Key=CurveCode, Value=CurveShift)
    /// </summary>
    public Dictionary<string, CurveShift> evalCurveShiftMap_ { get; set; }
    public Dictionary<string, CurveShift> discountCurveShiftMap_ { get; set; }

    /// <summary>
    /// Database Connection
    /// </summary>
    public clsSET_SCENARIO_TB DAO_ { get; set; }

    /// <summary>
    /// Loads the row selected by FP_MASTER_TYP 9999; a zero return from SelectOwn is taken as
    /// failure and throws.
    /// </summary>
    public static ScenarioInfo BaseParallelShift() {
      var ret = new ScenarioInfo();
      ret.DAO_ = new clsSET_SCENARIO_TB();
      ret.DAO_.FP_MASTER_TYP = 9999;
      if( ret.DAO_.SelectOwn() == 0 ) {
        throw new Exception( "default curve shift scenario load fail" );
      }
      return ret;
    }

    /// <summary>
    /// Builds the row in memory without a database read, with every shift unit zero, so shift(t) is
    /// 0 for any t.
    /// </summary>
    public static ScenarioInfo NullScenario() {
      var ret = new ScenarioInfo();
      ret.DAO_ = new clsSET_SCENARIO_TB();
      ret.DAO_.FP_MASTER_TYP = 9999;
      ret.DAO_.SCENARIO_CD = "NOSHIFT";
      ret.DAO_.CURVE_CD = "NULL";
      ret.DAO_.PARALLEL_SHIFT_UNIT = 0;
      ret.DAO_.HUMP_SHIFT_UNIT = 0;
      ret.DAO_.HUMP_CENTER_T = 0;
      ret.DAO_.STEEPEN_SHIFT_UNIT = 0;
      ret.DAO_.STEEPEN_CENTER_T = 0;

      return ret;
    }

    /// <summary>
    /// Example: parallel unit 1, steepen unit 2, steepen center 5, t 10 gives 0.01 + 2*0.0005*5 =
    /// 0.015.
    /// </summary>
    public double shift( double t ) {
      double base_val = 0.01 * DAO_.PARALLEL_SHIFT_UNIT;
      double steepen_val = DAO_.STEEPEN_SHIFT_UNIT * 0.0005 * ( t - DAO_.STEEPEN_CENTER_T );
      double hump_val = 0;
      double sum_val = base_val + steepen_val + hump_val;
      return sum_val;
    }
  }
}
