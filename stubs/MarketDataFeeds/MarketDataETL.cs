// Stand-in for the vendor's FTP market-data feeds (MarketDataETL, FundPriceETL) that the daily batch
// (InsuranceHedge.SystemBatchManager.load_market_data) runs before the calculation. No feed host, path
// or file format is known, so there is nothing to fetch: the connection step and the load do nothing,
// and the batch works on the market data already in HDAT_MARKETDATA / HDAT_CURVEDATA.
using System;

namespace DatabaseLayer
{
    /// <summary>Index and curve market data over FTP (stand-in: loads nothing).</summary>
    public class MarketDataETL
    {
        public void ftpConnectionInitialize()
        {
        }

        public void getData(DateTime refDate)
        {
        }
    }

    /// <summary>Fund prices over FTP (stand-in: loads nothing).</summary>
    public class FundPriceETL
    {
        public void ftpConnectionInitialize()
        {
        }

        public void getData(DateTime refDate)
        {
        }
    }
}
