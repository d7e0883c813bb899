/*
 * Provides the analytic curves drawn on parameter line graphs. Each subclass turns a process
 * model's current inputs into points up to the horizon maxYear.
 */
using System;
using System.Collections.Generic;
using OxyPlot;
using System.Linq;

namespace ScenarioGenerator

{
	public abstract class ProcessModelAnalyticValue : ILineGraphView
	{
		public abstract List<DataPoint> get_graph(double maxYear);
	}
	
	public class GBMUnconditionalExpectation : ProcessModelAnalyticValue
	{
		private GBMViewModel ProcessModel_;
		
		public GBMUnconditionalExpectation(GBMViewModel processModel)
		{
			ProcessModel_ = processModel;
			
		}
		
		/// <summary>
		/// Treats the two curves' point values at index i as constant rates up to t = dt·i, and
		/// takes X from the risk-free curve's point. Only the shorter curve length, capped at the
		/// grid size, is filled, and any later array entries keep the default DataPoint.
		/// </summary>
		public override List<DataPoint> get_graph(double maxYear)
		{
			DataPoint[] expectation = new DataPoint[SystemVariable.AnayticValueGridNum_];
			
			double dt = maxYear / Convert.ToDouble(SystemVariable.AnayticValueGridNum_);
			
			double x0 = Convert.ToDouble( ProcessModel_.X0_.IsRefUsing_? ProcessModel_.X0_.Value_Ref_.Value_ : ProcessModel_.X0_.Value_);
			
			List<DataPoint> rf = ProcessModel_.RfCurve_.get_graph(maxYear);
			List<DataPoint> div = ProcessModel_.DivCurve_.get_graph(maxYear);
			
			int len = Math.Min(rf.Count, div.Count);

			len = Math.Min(len, SystemVariable.AnayticValueGridNum_);
			
			for(int i = 0; i < len; i++)
			{
				expectation[i] = new DataPoint(rf[i].X, x0 * Math.Exp((rf[i].Y - div[i].Y)  * dt * i));
			}

			return new List<DataPoint>(expectation);
		}	
	}	
}
