/*
 * Produces a simulated calendar of daily trades. makeMockTrading walks the days after the start
 * date and skips South Korean holidays. It records one DayTradeInfo per business day and adds a
 * randomly sized vanilla IRS trade on Fridays. Each call replaces the previous contents of
 * DailyTrades_.
 */
using System;
using System.Collections.Generic;
using DatabaseLayer;
using QLNet;

namespace InsuranceHedge
{
    public class MakeTradeInfo 
    {
        public int trade_seq_;

        public MakeTradeInfo()
        {
            this.trade_seq_ = 1;
        }

        public DateTime TradingDate_ { get; set; }
    }

    public class MockTradeGenerator
    {
        private MakeTradeInfo TradeMaker_;
        public Random random_ = new Random();

        public MockTradeGenerator()
        {
            DailyTrades_ = new List<DayTradeInfo>();
            TradeMaker_ = new MakeTradeInfo();
        }

        public class DayTradeInfo
        {
            public DateTime refDate;
            public List<TradeInfo> trades;

            public DayTradeInfo()
            {
            }
        }

        public List<DayTradeInfo> DailyTrades_ { get; set; }
        /// <summary>
        /// Each pass moves one day forward before the holiday check, so the first day considered is
        /// the day after startDate.
        /// </summary>
        public void makeMockTrading(DateTime startDate, DateTime endDate)
        {
            DailyTrades_.Clear();

            var tmpDate = startDate;
            while (tmpDate <= endDate)
            {
                tmpDate = tmpDate.AddDays(1);
                if (CalendarManager.isHoliday("SOUTH_KOREA", tmpDate) == true)
                    continue;

                DayTradeInfo dti = new DayTradeInfo();
                dti.refDate = tmpDate.Date;
                dti.trades = new List<TradeInfo>();
                
                // Resets the loop date to midnight so that any time of day in startDate does not
                // carry into later dates.
                tmpDate = dti.refDate;

                if (tmpDate.DayOfWeek == DayOfWeek.Friday)
                {
                    tradeIRSGeneration(dti);
                }
                DailyTrades_.Add(dti);
            }
        }

        private void tradeFuturesGeneration(DayTradeInfo dti)
        {
            TradeMaker_.TradingDate_ = dti.refDate;

            double quantity = random_.Next(-10, 10);

            Console.WriteLine("quantity : " + quantity);

            var index = 275.2 + 4 * random_.NextDouble();
            index = Math.Round(index, 5);
        }

        private void tradeIRSGeneration(DayTradeInfo dti)
        {
            TradeMaker_.TradingDate_ = dti.refDate;

            // Next(-10, 10) excludes the upper bound, so quantities range from -10 to 9, including
            // 0.
            var quantity = random_.Next(-10, 10);

            // The rate lies in [0.03, 0.04) and is rounded to five decimals, e.g. 0.0347123
            // becomes 0.03471.
            var fixedRate = 0.03 + random_.NextDouble() / 100;
            fixedRate = Math.Round(fixedRate, 5);

            dti.trades.Add(VanillaIRSTradeInfo.makeVanillaIRS_tradeInfo(dti.refDate, ProgramVariable.ProductCodeMap_["IRS"], true, quantity, fixedRate, 0.0));
        }
    }
}
