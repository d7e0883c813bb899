/*
 * Keeps an in-memory list of trades and hands each added trade to TradeInfoHistory_DAO for
 * storage. The list stays in insertion order until sorting is called.
 */
using System;
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class TradeInfoHistory
    {        
        private List<TradeInfo> history_orderd_list_;
        public List<TradeInfo> History_orderd_list_
        {
            get { return history_orderd_list_; }
            set
            {
                if(history_orderd_list_ != value)
                {
                    history_orderd_list_ = value;
                }
            }
        }
        
        public TradeInfoHistory()
        {
            history_orderd_list_ = new List<TradeInfo>();
        }
        
        public void add(TradeInfo hedgeTrade)
        {
            TradeInfoHistory_DAO dao = new TradeInfoHistory_DAO();
            history_orderd_list_.Add(hedgeTrade);
            dao.insert(hedgeTrade);
        }
        
        /// <summary>
        /// Fixed-width yyyyMMdd strings compare ordinally in date order. List.Sort is not stable,
        /// so trades with the same date and sequence may change places.
        /// </summary>
        public void sorting()
        {
            // Trades are ordered by trade date, then by their sequence number of that day.
            history_orderd_list_.Sort((a, b) => a.DAO_.TRADE_DT != b.DAO_.TRADE_DT
                ? string.CompareOrdinal(a.DAO_.TRADE_DT, b.DAO_.TRADE_DT) : a.DAO_.TRADE_SEQ.CompareTo(b.DAO_.TRADE_SEQ));
        }
    }
}
