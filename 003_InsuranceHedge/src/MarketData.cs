/*
 * Holds a last value and its time. update_live sets a fixed value of 9.9 with the current time,
 * and update sets 112.0 with the given date, whatever the product code.
 */
using System;

namespace InsuranceHedge
{
    public class MarketData
    {
        public double LastValue_;
        public DateTime ValueTime_;
        private string productCode_;

        public MarketData()
        {
        }

        public MarketData(string productCode)
        {
            productCode_ = productCode;
        }

        public void update_live()
        {
            LastValue_ = 9.9;
            ValueTime_ = DateTime.Now;
        }

        public void update(DateTime refDate)
        {
            LastValue_ = 112.0;
            ValueTime_ = refDate;
        }
    }
}
