/*
 * Chooses hedge instruments and trade sizes from Greek positions. Hedge instruments are looked up
 * in map_hedgeInst_ by the Greek's mapped id in upper case, and the list form of doTrade hands
 * each trade to the single-trade form in list order.
 */
using System;
using System.Collections.Generic;
using DatabaseLayer;

namespace InsuranceHedge
{
    public class HedgePositionCalculator
    {
        public class HedgeSetting
        {
            public double HedgeRatio_;

            public HedgeSetting()
            {
                // A ratio of 1 is the default hedge ratio.
                this.HedgeRatio_ = 1;
            }
        }

        public HedgeSetting Setting_ { get; set; }

        /// <summary>
        /// Keys must be stored in upper case, because match_hedge_instrument upper-cases the Greek
        /// id before the lookup.
        /// </summary>
        public Dictionary<string, Financial_instrument> map_hedgeInst_;

        public HedgePositionCalculator()
        {
            this.Setting_ = new HedgeSetting();
            this.map_hedgeInst_ = new Dictionary<string, Financial_instrument>();
        }

        public void doTrade(TradeInfo hedgeTrade)
        {
        }

        public void doTrade(List<TradeInfo> hedgeTradeList)
        {
            foreach (TradeInfo hedgeTrade in hedgeTradeList)
            {
                this.doTrade(hedgeTrade);
            }
        }

        private double calculate_tradeQuantity(GreekPosition greekPosition, Financial_instrument financial_instrument)
        {
             double tradeQuantity = 0;

            

             return tradeQuantity;
        }

        private Financial_instrument match_hedge_instrument(Greek greek)
        {
            string greekID = greek.mapID();
            // The indexer throws KeyNotFoundException when no instrument is registered for this
            // Greek.
            Financial_instrument fiInst = this.map_hedgeInst_[greekID.ToUpper()];

            return fiInst;
        }
    }

    public class HedgePositionCalculator_DAO
    {
        public HedgePositionCalculator_DAO()
        {
        }
    }
}
