using DataFeederInterface;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QLNet;

using DatabaseLayer;

namespace InsuranceHedge
{
	/// <summary>
	/// Plain holder for hedge report inputs; it has no logic of its own.
	/// </summary>
	public class HedgeReportData
	{
		public double Variation_;
		public List<Greek> GreekList_;
		public MarketData MarketData_;
		public List<DayPositions> PositionList_;
		public HedgeReportData() {}
	}
}
