/*
 * Builds the string IDs for trades, instruments, calculation instruments, positions, results, cash
 * results, books, scenarios, calibrations and scenario results. Counters are written in base 36 by
 * getLetter and read back by getIndex, and each next value is found by scanning the stored rows of
 * the relevant table. getNewTradeID, getNewInstrumentID and getNewInstrumentID_Calc also record
 * their IDs in the static madeIDs_, which the trade, month and calculation counters include, so
 * IDs made in this process but not yet stored are counted. Position and result IDs come from their
 * inputs alone.
 */
using DatabaseLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InsuranceHedge
{
    public class IDGenerator
    {
        /// <summary>
        /// IDs handed out by this process: trades are made before they are booked, so the
        /// counters count these as well as the stored rows.
        /// </summary>
        private static List<string> madeIDs_ = new List<string>();

        /// <summary>
        /// Returns the number of trades on that date, stored or made here (the one being made,
        /// whose trade ID comes first, included); a gap or deletion can cause a repeat.
        /// </summary>
        public static int getTradeSeq(DateTime tradeDate)
        {
            clsHITM_TRADEINFO_TB tr = new clsHITM_TRADEINFO_TB();

            tr.TRADE_DT = tradeDate.ToString("yyyyMMdd");
            DataTable dt = tr.Select();

            // Made IDs are matched by the 'T' + yyMMdd prefix. Distinct makes an ID that was both
            // made here and already stored count once.
            List<string> seq = madeIDs_.Where(made => made.StartsWith("T" + tradeDate.ToString("yyMMdd"))).ToList();

            foreach (DataRow dr in dt.Select())
            {
                seq.Add(clsHITM_TRADEINFO_TB.Create(dr).TRADE_ID);
            }

            return seq.Distinct().Count();
        }

        /// <summary>
        /// Layout is "T" + yyMMdd + three-letter venue code + four base-36 digits + "9", e.g. the
        /// first trade on a day gives counter 1, "0001".
        /// </summary>
        public static string getNewTradeID(TradeInfo.TradeType tradeType, Financial_instrument.InstrumentType instType, DateTime tradeDate)
        {
            string id = "";
            id += "T";
            // Characters 2 to 7 of yyyyMMdd give yyMMdd, e.g. 20240305 gives 240305.
            id += tradeDate.ToString("yyyyMMdd").Substring(2, 6);
            // KRX gives 100, Clearing S01, OTC S02, Dynamic_Hedge 302 and any other type Z99, so
            // every trade ID has 15 characters.
            if (tradeType == TradeInfo.TradeType.KRX)
            {
                id += "100";
            }
            else if (tradeType == TradeInfo.TradeType.Clearing)
            {
                id += "S01";
            }
            else if (tradeType == TradeInfo.TradeType.OTC)
            {
                id += "S02";
            }
            else if (tradeType == TradeInfo.TradeType.Dynamic_Hedge)
            {
                id += "302";
            }
            else
            {
                id += "Z99";
            }

            // With two trades already counted for the day, getTradeSeq returns 2 and the counter
            // is getLetter(3, 4), 0003. The new ID is added to madeIDs_, so the next call counts
            // it.
            int tradeSEQ = getTradeSeq(tradeDate);
            // The counter is the number of this trade on the day.
            id += getLetter(tradeSEQ + 1, 4);
            id += "9";

            madeIDs_.Add(id);
            return id;
        }

        public static string yearConv(int year)
        {
            // Years 2015 to 2040 map to one letter, A to Z. Any other year returns its digits,
            // e.g. 2041 gives 2041, which makes the ID three characters longer than the one-letter
            // layout nextMonthOrder reads by position.
            if (year == 2015)
            { return "A"; }
            else if (year == 2016)
            { return "B"; }
            else if (year == 2017)
            { return "C"; }
            else if (year == 2018)
            { return "D"; }
            else if (year == 2019)
            { return "E"; }
            else if (year == 2020)
            { return "F"; }
            else if (year == 2021)
            { return "G"; }
            else if (year == 2022)
            { return "H"; }
            else if (year == 2023)
            { return "I"; }
            else if (year == 2024)
            { return "J"; }
            else if (year == 2025)
            { return "K"; }
            else if (year == 2026)
            { return "L"; }
            else if (year == 2027)
            { return "M"; }
            else if (year == 2028)
            { return "N"; }
            else if (year == 2029)
            { return "O"; }
            else if (year == 2030)
            { return "P"; }
            else if (year == 2031)
            { return "Q"; }
            else if (year == 2032)
            { return "R"; }
            else if (year == 2033)
            { return "S"; }
            else if (year == 2034)
            { return "T"; }
            else if (year == 2035)
            { return "U"; }
            else if (year == 2036)
            { return "V"; }
            else if (year == 2037)
            { return "W"; }
            else if (year == 2038)
            { return "X"; }
            else if (year == 2039)
            { return "Y"; }
            else if (year == 2040)
            { return "Z"; }
            else
            { return year.ToString(); }
        }

        // alpha + number = 10 + 26 =36
        public static string getLetter(int index, int length)
        {
            // max is 36 to the power of length: 46,656 for length 3 and 1,679,616 for length 4. An
            // index at or above it returns all zeros rather than a longer string.
            int max = 1;
            for (int i = 0; i < length; i++)
            {
                max = max * 36;
            }
            if (index >= max)
            { return new string('0', length); }

            string st = "";
            int tot = 36;

            // Digits are taken from the most significant down. getLetter(37, 3) gives 0 of 1,296,
            // then 1 of 36, then 1 of 1, so 011. A negative index makes the alphabet lookup throw.
            for (int i = 0; i < length; i++)
            {
                int unitCost = Convert.ToInt32(Math.Pow(Convert.ToDouble(tot), Convert.ToDouble(length - (i + 1))));
                int unitUsage = index / unitCost;
                index -= unitUsage * unitCost;

                st += "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[unitUsage];
            }
            return st;
        }

        public static int getIndex(string letter)
        {
            // This is the inverse of getLetter, reading from the last character with weight 36^i,
            // so 011 gives 1×36 + 1 = 37. A character outside 0-9 and A-Z, lowercase included, has
            // IndexOf -1 and lowers the total. An empty string gives 0.
            int length = letter.Length;
            int index = 0;
            int tot = 36;

            for (int i = 0; i < length; i++)
            {
                int a = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(letter[length - (i + 1)]);
                int unitCost = Convert.ToInt32(Math.Pow(Convert.ToDouble(tot), Convert.ToDouble(i)));

                index += unitCost * a;
            }

            return index;
        }

        public static string monthConv(int month)
        {
            // Months 1 to 9 stay one digit and 10 to 12 become A to C, so every valid month takes
            // one character.
            if (month == 10)
            { return "A"; }
            else if (month == 11)
            { return "B"; }
            else if (month == 12)
            { return "C"; }

            return month.ToString();
        }

        public static string getNewInstrumentID(Financial_instrument.InstrumentType instrumentType, DateTime effectiveDate, Financial_instrument inst)
        {
            // Every branch starts with KR and ends with 789. Counter branches add a year letter,
            // month character and three-digit counter for 12 characters, e.g. KR41 + J + 3 + 000 +
            // 789.
            string id = "";
            id += "KR";

            if (instrumentType == Financial_instrument.InstrumentType.Stock) //주식
            {
                id += "100";
                id += "ABCDEF"; //idstr
            }
            else if (instrumentType == Financial_instrument.InstrumentType.Futurs) // 선물
            {
                id += "4";
                id += "1"; //파생
                // Futures and options both pass typeStr 4, and nextMonthOrder checks the third
                // character but not the fourth. The two types therefore share one counter per year
                // and month.
                string typeStr = "4";
                string yearStr = yearConv(effectiveDate.Year);
                string monthStr = monthConv(effectiveDate.Month);

                id += yearStr;
                id += monthStr; // 만기월
                string idStr = nextMonthOrder(typeStr, yearStr, monthStr);
                id += idStr;
            }
            else if (instrumentType == Financial_instrument.InstrumentType.Option) // 옵션
            {
                id += "4";
                id += "2"; //파생상품옵션
                string typeStr = "4";
                string yearStr = yearConv(effectiveDate.Year);
                string monthStr = monthConv(effectiveDate.Month);
                id += yearStr;
                id += monthStr;
                string idStr = nextMonthOrder(typeStr, yearStr, monthStr);
                id += idStr;
            }
            else if (instrumentType == Financial_instrument.InstrumentType.DepositLoan)
            {
                id += "L";
                id += "0";
                string typeStr = "L";
                string yearStr = yearConv(effectiveDate.Year);
                string monthStr = monthConv(effectiveDate.Month);
                id += yearStr;
                id += monthStr;
                string idStr = nextMonthOrder(typeStr, yearStr, monthStr);
                id += idStr;
            }
            else if (instrumentType == Financial_instrument.InstrumentType.Forward)
            {
                id += "F";
                id += "ABCDEF"; //idstr
            }

            else if (instrumentType == Financial_instrument.InstrumentType.Stock)
            {
                id += "7"; // 7 : 현금성자산
                id += "ABCDEF"; //idstr
            }

            else if (instrumentType == Financial_instrument.InstrumentType.Index)
            {
                id += "7"; // 7 : 현금성자산
                id += "ABCDEF"; //idstr
            }
            else if (instrumentType == Financial_instrument.InstrumentType.Swap)
            {
                id += "S"; //IRS -> S : 스왑
                id += "1"; //파생
                string typeStr = "S";
                string yearStr = yearConv(effectiveDate.Year);
                string monthStr = monthConv(effectiveDate.Month);

                id += yearStr;
                id += monthStr; // 만기월
                string idStr = nextMonthOrder(typeStr, yearStr, monthStr);
                id += idStr;
                
            }
            else if (instrumentType == Financial_instrument.InstrumentType.ELS)
            {
                id += "Z99";
                id += "ABCDEF"; //idstr
            }
            else if (instrumentType == Financial_instrument.InstrumentType.DLS)
            {
                id += "Z99";
                id += "ABCDEF"; //idstr
            }
            else if (instrumentType == Financial_instrument.InstrumentType.ABCP)
            {
                id += "Z99";
                id += "ABCDEF"; //idstr
            }
            else if (instrumentType == Financial_instrument.InstrumentType.Money_Cash)
            {
                // inst must be a CurrencyCash with Currency_ set, or the cast throws. E.g. USD
                // with no stored USD master gives KRUSD0000789.
                string cur = ((CurrencyCash)inst).Currency_;
                id += cur;
                string idStr = nextCurrencyOrder(cur);
                id += idStr;
            }
            else if (instrumentType == Financial_instrument.InstrumentType.Unknown)
            {
                id += "Z99";
                id += "ABCDEF"; //idstr
            }

            else
            {
                id += "Z99";
            }
            
     
            // The suffix goes on every branch. The ID is recorded so that later month counters in
            // this process see it.
            id += "78";
            id += "9"; //체크비트
            madeIDs_.Add(id);
            return id;
        }

        public static string getNewInstrumentID_Calc(DatabaseLayer.clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type type, DateTime effectiveDate)
        {
            string id = "";
            // The layout is CAL, an optional 0 for the listed types, the numeric master type, year
            // letter, month character and three base-36 digits.
            id += "CAL";
            switch (type)
            {
                case DatabaseLayer.clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.Bond:
                case DatabaseLayer.clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.Corporate_Bond:
                case DatabaseLayer.clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.CD:
                case DatabaseLayer.clsMAST_FP_INSTRUMENT_TB.FP_MASTER_TYP_Type.FTP_DepositLoan:
                    id += "0";
                    break;
                default:
                    break;
            }

            id += ((int)type).ToString();
            string yearStr = yearConv(effectiveDate.Year);
            string monthStr = monthConv(effectiveDate.Month);

            id += yearStr;
            id += monthStr; // 만기월
            // Calculations are kept by their ID in RESULTS_CALC_LIST, not in the master table.
            List<string> calcIDs = madeIDs_.ToList();
            foreach (DataRow dr in new clsRESULTS_CALC_LIST_TB().Select().Select())
            {
                calcIDs.Add(Convert.ToString(dr["INSTRUMENT_ID"]));
            }
            // Only IDs exactly three characters longer than the prefix and starting with it count.
            // The counter is the highest decoded suffix plus one, so with 000 and 002 stored the
            // next is 003 and gaps are not refilled.
            List<int> indices = calcIDs.Where(calc_id => calc_id.Length == id.Length + 3 && calc_id.StartsWith(id)).Select(calc_id => getIndex(calc_id.Substring(id.Length))).ToList<int>();
            id += getLetter(indices.Count == 0 ? 0 : indices.Max() + 1, 3);

            madeIDs_.Add(id);
            return id;
        }
        
        private static string nextCurrencyOrder(string currency)
        {
            // The first column of each master row is read as its ID. Rows whose characters 2 to 4
            // equal the currency contribute the four digits after them, and the result is the
            // highest plus one, or 0000 when none match. madeIDs_ is not added here, so only
            // stored rows count.
            DatabaseLayer.clsMAST_FP_INSTRUMENT_TB FPIT = new clsMAST_FP_INSTRUMENT_TB();
            
            DataTable dt = FPIT.Select();
            List<string> instlist = new List<string>();
            foreach (DataRow dr in dt.Select())
            {
                instlist.Add(Convert.ToString(dr[0]));
            }

            List<int> indices = instlist.Where(inst_id => inst_id.Substring(2, 3) == currency).Select(inst_id=>getIndex(inst_id.Substring(5, 4))).ToList<int>();
            int max_index = indices.Count == 0 ? -1 : indices.Max();

            return getLetter(max_index + 1, 4);
        }

        public static int KRXCodetoFP_MASTER_TYP(string krxCode)
        {
            // The fourth character of the code picks the type: 1, 2 and 3 give 410, 420 and 430,
            // and anything else gives 400. A code shorter than four characters throws.
            int type = 400;

            string s = krxCode.Substring(3, 1);
            if (s == "1")
            {
                type = 410;
            }
            else if (s == "2")
            {
                type = 420;
            }
            else if (s == "3")
            {
                type = 430;
            }

            return type;
        }

        private static string nextMonthOrder(string typeStr, string yearStr, string monthStr)
        {
            DatabaseLayer.clsMAST_FP_INSTRUMENT_TB FPIT = new clsMAST_FP_INSTRUMENT_TB();

            DataTable dt = FPIT.Select();
            List<string> instlist = new List<string>();
            foreach (DataRow dr in dt.Select())
            {
                instlist.Add(Convert.ToString(dr[0]));
            }
            // Made IDs starting with KR are added, so instruments created but not yet booked in
            // this process advance the counter too.
            instlist.AddRange(madeIDs_.Where(made => made.StartsWith("KR")));

            // Matches type at character 2, year at 4 and month at 5, then decodes characters 6 to
            // 8. E.g. stored KRL0JB000789 and KRL0JB001789 make the next counter 002.
            List<int> indices = instlist.Where(inst_id => inst_id.Substring(2,1) == typeStr && inst_id.Substring(4, 1) == yearStr && inst_id.Substring(5, 1) == monthStr).Select(inst_id => getIndex(inst_id.Substring(6, 3))).ToList<int>();
            int max_index = indices.Count == 0 ? -1 : indices.Max();

            return getLetter(max_index + 1, 3);
        }

        public static string getNewPositionID(string instID, string date)
        {
            // date must be yyyyMMdd, and the ID is fixed by instrument and date. E.g. 20240305 and
            // KRUSD0000789 give P240305KRUSD00007899.
            string id = "P";
            id += date.Substring(2, 6);
            id += instID;
            id += "9";

            return id;
        }
        public static string getNewGreekResultID(string instID,string date)
        {
            // Same layout as position IDs with R in front, so one instrument has one result ID per
            // date.
            string id = "R";
            id += date.Substring(2, 6);
            id += instID;
            id += "9";
            return id;
        }

        public static string getNewCashResultID(string instID, string date,int pay_rec,int seq)
        {
            string id = "C";
            // pay_rec 1 gives R and any other value gives P. The three base-36 digits of seq end
            // the ID, with no trailing 9.
            if(pay_rec == 1)
            {
                id += "R";
            }
            else
            {
                id += "P";
            }
            id += date.Substring(2, 6);
            id += instID;
            id += getLetter(seq,3);
            return id;
        }

        public static string getNewBookCD()
        {
            string id = "B";
            // The date comes from the clock at the moment of the call, not from a parameter.
            string dateStr = DateTime.Now.ToString("yyyyMMdd").Substring(2, 6);
            id += dateStr;

            clsMAST_BOOKINFO_TB bt = new clsMAST_BOOKINFO_TB();
            DataTable dt = bt.Select();

            List<string> idLists = new List<string>();
            foreach (DataRow dr in dt.Select())
            {
                string x = clsMAST_BOOKINFO_TB.Create(dr).BOOK_CD;
                if (x.Length == 12)
                {
                    idLists.Add(x.Substring(1, 10));
                }
            }

            List<string> dateLists = idLists.Where(str => str.Substring(0, 6) == dateStr).ToList();
            // Counts stored 12-character codes for today. None gives counter 0000, one gives 0002
            // and two give 0003, because the count itself, not the count minus one, is
            // incremented.
            int count = dateLists.Count == 0 ? -1 : dateLists.Count;

            id += getLetter(count + 1, 4);
            id += "9";

            return id;
        }

        public static string getNewScenarioID(List<string> exceptid_list = null)
        {
            string id = "S";
            // The fixed 000001 takes the place the date has in book codes, so all scenario IDs
            // share one counter.
            string userStr = "000001";

            id += userStr;

            clsSCENARIO_GEN_TXT_TB scenarioTB = new clsSCENARIO_GEN_TXT_TB();
            DataTable dt = scenarioTB.Select();

            List<string> idLists = new List<string>();
            foreach (DataRow dr in dt.Select())
            {
                string x = clsSCENARIO_GEN_TXT_TB.Create(dr).SCENARIO_ID;
                if (x.Length == 12)
                {
                    idLists.Add(x.Substring(1, 10));
                }
            }

            List<string> dateLists = idLists.Where(str => str.Substring(0, 6) == userStr).ToList();
            int count = dateLists.Count == 0 ? -1 : dateLists.Count;

            string letter = getLetter(count + 1, 4);

            string new_id = id + letter + "9";
            // When exceptid_list holds the candidate, counters count+2, count+3 and so on are
            // tried until one is not in the list. A null list skips this.
            int seq = 2;
            if (exceptid_list != null)
            {
                while (exceptid_list.Contains(new_id))
                {
                    letter = getLetter(count + seq, 4);
                    new_id = id + letter + "9";
                    seq++;
                }
            }
            // letter holds the last candidate tried, so the returned ID equals new_id.
            id += letter;
            id += "9";
         
            return id;
        }

        public static string getNewCalibrateID()
        {
            // Same counting as getNewScenarioID, over the calibration table with prefix C000001
            // and without an exclusion list.
            string id = "C";
            string userStr = "000001";

            id += userStr;

            clsCALIBRATE_GEN_TXT_TB calibrateTB = new clsCALIBRATE_GEN_TXT_TB();
            DataTable dt = calibrateTB.Select();

            List<string> idLists = new List<string>();
            foreach (DataRow dr in dt.Select())
            {
                string x = clsCALIBRATE_GEN_TXT_TB.Create(dr).CALIBRATE_ID;
                if (x.Length == 12)
                {
                    idLists.Add(x.Substring(1, 10));
                }
            }

            List<string> dateLists = idLists.Where(str => str.Substring(0, 6) == userStr).ToList();
            int count = dateLists.Count == 0 ? -1 : dateLists.Count;

            string letter = getLetter(count + 1, 4);
            
            id += letter;
            id += "9";
            return id;
        }

        public static string getNewScenarioResultID()
        {
            // Same counting over the scenario history table with prefix R000001.
            string id = "R";
            string userStr = "000001";

            id += userStr;

            clsSCENARIO_GEN_HISTORY_TXT_TB resultTB = new clsSCENARIO_GEN_HISTORY_TXT_TB();
            DataTable dt = resultTB.Select();

            List<string> idLists = new List<string>();
            foreach (DataRow dr in dt.Select())
            {
                string x = clsSCENARIO_GEN_HISTORY_TXT_TB.Create(dr).RESULT_ID;
                if (x.Length == 12)
                {
                    idLists.Add(x.Substring(1, 10));
                }
            }

            List<string> dateLists = idLists.Where(str => str.Substring(0, 6) == userStr).ToList();
            int count = dateLists.Count == 0 ? -1 : dateLists.Count;

            string letter = getLetter(count + 1, 4);

            id += letter;
            id += "9";
            return id;
        }
    }
}
