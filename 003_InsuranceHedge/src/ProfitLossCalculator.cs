/*
 * Queues trades and folds them into the day's positions. Trades enter the queue through accumulate
 * or are reloaded for ReferenceDate_ by loadTradeInfo. calcaultePositionBooking turns each trade
 * into a position, then merges it into a matching instrument position or inserts it as a new one.
 * The queue is emptied afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLayer;
using System.Data;

namespace InsuranceHedge
{
    public class ProfitLossCalculator
    {
        public DateTime ReferenceDate_
        { get; set; }

        public List<TradeInfo> TradeInfoList_;

        public ProfitLossCalculator()
        {
            this.TradeInfoList_ = new List<TradeInfo>();
        }

        public void loadTradeInfo()
        {
            // Replaces the queue with the trade rows stored for ReferenceDate_, with the date
            // formatted as yyyyMMdd.
            this.TradeInfoList_.Clear();

            clsHITM_TRADEINFO_TB tradeInfoTB = new clsHITM_TRADEINFO_TB();
            tradeInfoTB.TRADE_DT = this.ReferenceDate_.ToString("yyyyMMdd");
            DataTable tradeInfoDT = tradeInfoTB.Select();

            foreach (DataRow tradeInfoDataRow in tradeInfoDT.Select())
            {
                clsHITM_TRADEINFO_TB tb = clsHITM_TRADEINFO_TB.Create(tradeInfoDataRow);
                TradeInfo tradeInfo = TradeInfo.CreateTradeInfo(tb);

                this.TradeInfoList_.Add(tradeInfo);
            }
        }

        public void accumulate(TradeInfo ti)
        {
            this.TradeInfoList_.Add(ti);
        }
        
        public void calcaultePositionBooking(DayPositions dayPositions)
        {
            foreach (TradeInfo tradeInfo in this.TradeInfoList_)
            {
                Position pi = tradeInfo.build_position();
                pi.DAO_.BOOK_CD = tradeInfo.DAO_.BOOK_CD;
                bool found = false;
                // A new position added below joins this list, so two trades on the same instrument
                // in one batch give one insert and then one cumulate plus update.
                foreach (Position dayPi in dayPositions.PositionList_)
                {
                    if (pi.DAO_.INSTRUMENT_ID == dayPi.DAO_.INSTRUMENT_ID)
                    {
                        found = true;
                        dayPi.cumulatePosition(pi);
                        dayPi.DAO_.Update();
                    }
                }

                if (found == false)
                {
                    dayPositions.PositionList_.Add(pi);
                    pi.DAO_.Insert();
                }
            }

            // 리스트를 초기화 한다. 
            this.TradeInfoList_.Clear();

        }
    }
}
