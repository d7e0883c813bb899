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

		/// <summary>
		/// Fills the report with the test sources: the fixed greeks, a fixed market value and no
		/// positions yet.
		/// </summary>
		public void readTest(HedgeTest hedgeTest)
		{
			Variation_ = 0.0;
			GreekList_ = new Greek_DAO().select();
			MarketData_ = new MarketData("KOSPI200");
			MarketData_.update_live();
			PositionList_ = new List<DayPositions>();
		}
	}
}
