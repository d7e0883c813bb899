/*
 * Records KOSPI200 index option trades and books their fees. The factory creates the option
 * instrument from the contract code and reads the contract's multiplier from the tradable-options
 * table and the strike from the instrument record. It then sets the notional from the strike and
 * the account amount from the traded premium. inserKRX_kospi200Option adds a contract to that
 * table, taking maturity, option type and strike from fixed positions in the name and code
 * strings. Positions and accumulation follow the futures pattern, but the fee cash row is written
 * unrounded and whatever its amount.
 */
using System;
using QLNet;

using DatabaseLayer;

namespace InsuranceHedge
{
    public class IndexOptionTradeInfo : TradeInfo
    {
        public IndexOptionTradeInfo() { }

        public override Position build_position()
        {
            IndexOptionPosition position = new IndexOptionPosition();
            position.DAO_ = new clsHITM_FP_POSITION_TB();

            position.DAO_.POSITION_ID = IDGenerator.getNewPositionID(this.DAO_.INSTRUMENT_ID, this.DAO_.TRADE_DT);
            position.DAO_.FP_MASTER_TYP = DAO_.FP_MASTER_TYP;
            position.DAO_.POSITION_DT = DAO_.TRADE_DT;
            position.DAO_.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            position.DAO_.INSTRUMENT_QNT = DAO_.TRADE_QNT;
            position.DAO_.EVAL_CURR = DAO_.TRADE_CURR;
            position.DAO_.CURR_RATE = DAO_.CURR_RATE;
            position.DAO_.NOTIONAL_AMT = DAO_.TRADE_NOTIONAL_AMT;
            position.DAO_.ACCOUNT_AMT = DAO_.ACCOUNT_AMT;
            // ACCOUNT_AMT is the premium from the factory, so this is the premium per contract,
            // or NaN for zero quantity if the fields are floating point.
            position.DAO_.ACCOUNT_UNIT = DAO_.ACCOUNT_AMT / DAO_.TRADE_QNT;
            position.DAO_.ACCOUNT_INDEX = DAO_.TRADE_INDEX;
            position.DAO_.EVAL_AMT = 0.0;
            position.DAO_.EVAL_PRICE = 0.0;
            position.DAO_.EVAL_ACCOUNT_PL = 0.0;
            position.DAO_.TRADE_PROFIT = 0.0;
            position.DAO_.TRADE_LOSS = 0.0; ;
            position.DAO_.TRADE_TOTAL = this.DAO_.TRADE_PL;
            position.DAO_.TRANSACTION_FEE = this.DAO_.TRADE_FEE;
            position.DAO_.ETC_PL = 0.0;
            position.DAO_.TOTAL_ACCOUNT_PL = 0.0;
            position.DAO_.DAILY_EVAL_PL = 0.0;
            position.DAO_.DAILY_TOTAL_PL = 0.0;

            return position;
        }

        /// <summary>
        /// Sums TRADE_UNIT. Every other listed field takes the incoming trade's value, so TRADE_QNT
        /// and ACCOUNT_AMT are those of the last trade passed in.
        /// </summary>
        public override void cumulateTradeInfo(TradeInfo tradeInfo)
        {
            this.DAO_.TRADE_UNIT += tradeInfo.DAO_.TRADE_UNIT;
            this.DAO_.TRADE_INDEX = tradeInfo.DAO_.TRADE_INDEX;
            this.DAO_.TRADE_INDEXUNIT = tradeInfo.DAO_.TRADE_INDEXUNIT;
            this.DAO_.TRADE_QNT = tradeInfo.DAO_.TRADE_QNT;
            this.DAO_.ACCOUNT_AMT = tradeInfo.DAO_.ACCOUNT_AMT;
            this.DAO_.TRADE_FEE = tradeInfo.DAO_.TRADE_FEE;
            this.DAO_.TRADE_PL = tradeInfo.DAO_.TRADE_PL;
            this.DAO_.COUNTER_ID = tradeInfo.DAO_.COUNTER_ID;
        }

        /// <summary>
        /// IN_OUT negates BUY_SELL, and CASHFLOW is the fee with that sign, so a buy paying 210,000
        /// gives -210,000. The row is inserted even when the fee is zero.
        /// </summary>
        public override void cash_instock_insert(string book_cd, string cash_mast_id)
        {
            DatabaseLayer.clsHITM_CASH_INSTOCK_TB dao = new DatabaseLayer.clsHITM_CASH_INSTOCK_TB();

            dao.NOTIONAL = DAO_.TRADE_NOTIONAL_AMT;
            dao.CASHFLOW_DT = DAO_.TRADE_DT;
            dao.CASHFLOW_TYP = 0;
            dao.CURR = "KRW";
            dao.SEQ = 0;
            dao.CASH_MAST_ID = cash_mast_id;
            dao.BOOK_CD = book_cd;
            dao.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            dao.INSTRUMENT_TYP = DAO_.FP_MASTER_TYP;
            dao.IN_OUT = DAO_.BUY_SELL * (-1);
            dao.CASHFLOW = DAO_.TRADE_FEE * dao.IN_OUT;

            dao.Insert();
        }

        public override void build_instrument()
        {
            Financial_instrument_ = load_instrument();
        }
    }

    public class Kospi200OptionTradeInfo : IndexOptionTradeInfo
    {
        public Kospi200OptionTradeInfo() { }

        /// <summary>
        /// The sign of quantity sets the direction. The notional is built from the strike, while
        /// the account amount and TRADE_UNIT are built from the traded premium index.
        /// </summary>
        public static Kospi200OptionTradeInfo makeKospi200f_tradeInfo(DateTime tradeDate,
            string availableTradeCD, int quantity, double tradeIndex)
        {
            Kospi200OptionTradeInfo tradeInfo = new Kospi200OptionTradeInfo();
            Kospi200Index_option instrument =
                Kospi200Index_option.CreateKOSPI200_Option(tradeDate, availableTradeCD, quantity, tradeIndex);

            instrument.Index_ = tradeIndex;

            tradeInfo.Financial_instrument_ = instrument;

            clsTRADABLE_KRX_INDEXOPTION_TB db = new clsTRADABLE_KRX_INDEXOPTION_TB();
            db.INST_KRX_CD = availableTradeCD;
            db.SelectOwn();

            double index_multiplier_ = db.INDEX_MULTIPLIER;
            double trade_fee_rate_ = 0.0015;
            double strike = instrument.indexOptionDAO_.STRIKE;

            tradeInfo.DAO_ = new clsHITM_TRADEINFO_TB();

            tradeInfo.DAO_.TRADE_ID = IDGenerator.getNewTradeID(TradeInfo.TradeType.Dynamic_Hedge, instrument.InstrumentType_, tradeDate);
            tradeInfo.DAO_.INSTRUMENT_ID = instrument.indexOptionDAO_.INSTRUMENT_ID;
            tradeInfo.DAO_.TRADE_DT = tradeDate.ToString("yyyyMMdd");
            tradeInfo.DAO_.TRADE_TM = DateTime.Now.ToString("HHmmss");
            tradeInfo.DAO_.TRADE_SEQ = IDGenerator.getTradeSeq(tradeDate);
            tradeInfo.DAO_.TRADE_TYP = Convert.ToInt32(TradeInfo.TradeType.Dynamic_Hedge);
            tradeInfo.DAO_.FP_MASTER_TYP = instrument.baseDAO_.FP_MASTER_TYP;
            // TRADE_UNIT is one contract's premium value, e.g. 3.5 x 250,000 = 875,000.
            tradeInfo.DAO_.TRADE_UNIT = Convert.ToInt32(tradeIndex * index_multiplier_);
            tradeInfo.DAO_.TRADE_MULTIPLIER = index_multiplier_;
            tradeInfo.DAO_.TRADE_CURR = "KRW";
            tradeInfo.DAO_.CURR_RATE = 1;
            tradeInfo.DAO_.TRADE_INDEX = tradeIndex;
            tradeInfo.DAO_.TRADE_INDEXUNIT = 1;
            tradeInfo.DAO_.BUY_SELL = Math.Sign(quantity); // buy : 1, sell -1
            tradeInfo.DAO_.TRADE_QNT = quantity;
            // Take quantity 2, strike 280, premium 3.5 and multiplier 250,000. The notional is
            // 140,000,000 and is never negative. The premium amount is 2 x 3.5 x 250,000 =
            // 1,750,000, which is negative for a sale. The fee is round(140,000,000 x 0.0015) =
            // 210,000.
            tradeInfo.DAO_.TRADE_NOTIONAL_AMT = Math.Round(Math.Abs(Convert.ToDouble(quantity * strike * index_multiplier_)));
            // The premium paid (received for a sale): premium index x multiplier per contract.
            tradeInfo.DAO_.ACCOUNT_AMT = quantity * tradeIndex * index_multiplier_;
            // Based on the trade notional, as for futures.
            tradeInfo.DAO_.TRADE_FEE = Math.Round(Math.Abs(tradeInfo.DAO_.TRADE_NOTIONAL_AMT * trade_fee_rate_));
            tradeInfo.DAO_.TRADE_PL = 0;
            tradeInfo.DAO_.TRADE_FEE_PAYMENT_DT = tradeDate.ToString("yyyyMMdd");
            tradeInfo.DAO_.COUNTER_ID = "KRX";
            tradeInfo.DAO_.BOOKED_FLAG = 0;

            return tradeInfo;
        }

        /// <summary>
        /// Inserts a contract row only when SelectOwn finds no row with this code (returns 0). An
        /// existing code leaves the table unchanged.
        /// </summary>
        public static void inserKRX_kospi200Option(string inst_name, string krx_krCode)
        {
            clsTRADABLE_KRX_INDEXOPTION_TB db = new clsTRADABLE_KRX_INDEXOPTION_TB();
            db.INST_KRX_CD = krx_krCode;
            if (db.SelectOwn() == 0)
            {
                db.INST_NM = inst_name;
                db.INST_BROKER_CD = "";
                // The name must be long enough for these fixed slices: characters 9-12 are read as
                // the year and 13-14 as the month. Shorter names make Substring throw, and
                // non-numeric text makes Convert throw.
                int year = Convert.ToInt32(inst_name.Substring(9, 4));
                int month = Convert.ToInt32(inst_name.Substring(13, 2));
                // Maturity is derived from that year and month by the calendar helper, given
                // Thursday and 2.
                DateTime maturity = CalendarManager.monthlyOptionMaturiry(year, month, DayOfWeek.Thursday, 2);
                db.MATURITY_DT = maturity.ToString("yyyyMMdd");
                db.UNDERLYING_CD = "KOSPI200";
                // The option type is the integer in characters 2-4 of the code, stored as it is.
                int C_or_P = Convert.ToInt32(krx_krCode.Substring(2, 3));
                db.OPTION_TYP = C_or_P;
                // The strike is the last five characters of the name, parsed as a number.
                double strike = Convert.ToDouble(inst_name.Substring(inst_name.Length - 5, 5));
                db.STRIKE = strike;
                // The multiplier is fixed at 500,000 for every contract inserted here, and it is
                // the value the trade factory later reads.
                db.INDEX_MULTIPLIER = 500000;
                db.BROKER_CD = "";
                db.Insert();
            }
        }
    }
}
