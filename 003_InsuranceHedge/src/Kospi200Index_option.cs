/*
 * Prices a KOSPI200 index option and stores its booking and risk records. The static factory reads
 * the listed contract by exchange code and fills both the general instrument record and the
 * index-option record under a newly generated id. `calculate` reloads the option record, reads the
 * underlying's last price and a KRW swap curve for the date, prices a European option under
 * Black-Scholes, and writes price and scaled Greeks to the result table. `delete_instrument`
 * removes both records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using QLNet;
using DatabaseLayer;
using System.Globalization;

namespace InsuranceHedge
{
    public class Kospi200Index_option : Index_Option
    {
        public Kospi200Index_option() { }

        /// <summary>
        /// Builds an unsaved instrument from the exchange contract row for `krxCode`. `tradeIndex`
        /// becomes the traded price, and both dates come from `tradeDate` as yyyyMMdd text.
        /// </summary>
        public static Kospi200Index_option CreateKOSPI200_Option(
            DateTime tradeDate, string krxCode, int quantity, double tradeIndex)
        {
            clsTRADABLE_KRX_INDEXOPTION_TB krxindex = new clsTRADABLE_KRX_INDEXOPTION_TB();
            krxindex.INST_KRX_CD = krxCode;
            krxindex.SelectOwn();

            Kospi200Index_option lead_kospi200 = new Kospi200Index_option();
            // The id is generated before any field is set, and the same id keys both records
            // below.
            string new_inst_id = IDGenerator.getNewInstrumentID(lead_kospi200.InstrumentType_, tradeDate, lead_kospi200);

            //baseDAO
            lead_kospi200.baseDAO_.INSTRUMENT_ID = new_inst_id;
            lead_kospi200.baseDAO_.INSTRUMENT_NM = krxindex.INST_NM;
            lead_kospi200.baseDAO_.FP_MASTER_TYP = IDGenerator.KRXCodetoFP_MASTER_TYP(krxCode);
            // The general record's notional is the contract multiplier alone, while the option
            // record below holds the full notional.
            lead_kospi200.baseDAO_.NOTIONAL = krxindex.INDEX_MULTIPLIER;     
            lead_kospi200.baseDAO_.PRICE = tradeIndex;
            lead_kospi200.baseDAO_.QUANTITY = quantity;
            lead_kospi200.baseDAO_.CURR = "KRW";
            lead_kospi200.baseDAO_.FX_RATE = 1;
            lead_kospi200.baseDAO_.EFFECTIVE_DT = tradeDate.ToString("yyyyMMdd");
            lead_kospi200.baseDAO_.MATURITY_DT = krxindex.MATURITY_DT;
            lead_kospi200.baseDAO_.COMPOSITE_ID = "";
            lead_kospi200.baseDAO_.COMPOSITE_TYP = 0;
            lead_kospi200.baseDAO_.BOOKED_DT = tradeDate.ToString("yyyyMMdd");
            lead_kospi200.baseDAO_.CLOSED_DT = "20991231";

            // A second load of the same contract row supplies the option record's multiplier,
            // option type and strike.
            clsTRADABLE_KRX_INDEXOPTION_TB db2 = new clsTRADABLE_KRX_INDEXOPTION_TB();
            db2.INST_KRX_CD = krxCode;
            db2.SelectOwn();

            //DAO
            lead_kospi200.indexOptionDAO_.INSTRUMENT_ID = new_inst_id;
            lead_kospi200.indexOptionDAO_.INSTRUMENT_TYP = lead_kospi200.baseDAO_.FP_MASTER_TYP;
            // Math.Abs keeps the notional positive for negative quantities, e.g. quantity -2,
            // strike 300, multiplier 250000 gives 150,000,000.
            lead_kospi200.indexOptionDAO_.NOTIONAL = Math.Abs(quantity * krxindex.STRIKE * krxindex.INDEX_MULTIPLIER);
            lead_kospi200.indexOptionDAO_.QUANTITY = quantity;
            lead_kospi200.indexOptionDAO_.INDEX_MULTIPLIER = db2.INDEX_MULTIPLIER;
            lead_kospi200.indexOptionDAO_.UNDERLYING_INDEX_CD = krxindex.UNDERLYING_CD;
            lead_kospi200.indexOptionDAO_.OPTION_TYP = db2.OPTION_TYP;
            lead_kospi200.indexOptionDAO_.STRIKE = db2.STRIKE;
            lead_kospi200.indexOptionDAO_.CURR = "KRW";
            lead_kospi200.indexOptionDAO_.EFFECTIVE_DT = tradeDate.ToString("yyyyMMdd");
            lead_kospi200.indexOptionDAO_.MATURITY_DT = krxindex.MATURITY_DT;

            return lead_kospi200;
        }

        public override Control view(bool isBooked = false)
        {
            Kospi200Index_optionView lead_kospi200Index_optionView = new Kospi200Index_optionView();
            lead_kospi200Index_optionView.read_instrument(this);

            return lead_kospi200Index_optionView;
        }

        /// <summary>
        /// Throws if the day has no market row or if the result row cannot be updated. Greeks are
        /// scaled to position size before storage.
        /// </summary>
        public override void calculate(DateTime calcDate, FP_Parameter fp_parameter)
        {
            // Reloads the stored option fields using the id already on the record, so pricing uses
            // persisted strike, type, quantity and maturity.
            indexOptionDAO_.SelectOwn();

            //market data search
            clsHDAT_MARKETDATA_TB marketTable = new clsHDAT_MARKETDATA_TB();
            String  calcDate_str = calcDate.ToString("yyyyMMdd"); 
            // QLNet's evaluation date is global, so it is set before any term structure or option
            // is built and evaluated.
            Settings.setEvaluationDate(calcDate);
            marketTable.REF_DT = calcDate_str; marketTable.INDEX_CD = indexOptionDAO_.UNDERLYING_INDEX_CD;
            int session_state = marketTable.SelectOwn();
            // A zero return means no market row for this date and index, so there is no spot to
            // price from.
            if (session_state == 0) { throw new Exception("market data does not exist : " + calcDate_str + " " + marketTable.INDEX_CD); }   
            var spotPrice = marketTable.LAST;
            
            //underlying curve load 
            string underlyingType = "IRSKRW";
            YieldCurve yieldCurve_ = new YieldCurve();
            yieldCurve_.loadCurveData(calcDate, underlyingType, clsHDAT_CURVEDATA_TB.RATE_TYP_Type.FORWARD_RATE);
            var underlyingCurve = yieldCurve_.yieldCurve();
            // option maturity date
            string maturitydate = indexOptionDAO_.MATURITY_DT;
            CultureInfo culture = new CultureInfo("en-US");
            // The maturity text must be exactly eight digits in yyyyMMdd form, or ParseExact
            // throws.
            DateTime ClosingDate = DateTime.ParseExact(maturitydate, "yyyyMMdd", culture);


            var dayCounter_ = new Actual365Fixed();
            var calendar_ = new NullCalendar();
            // Every option is priced at a constant 30% volatility, whatever the date or strike.
            double volatility = 0.30;
            var kospi200Strike = indexOptionDAO_.STRIKE;
            
            // OPTION_TYP holds the exchange type code: 430 is a put, 420 a call.
            var optionPayoff = new PlainVanillaPayoff(indexOptionDAO_.OPTION_TYP == 430 ? Option.Type.Put : Option.Type.Call, kospi200Strike);
            var optionexercise = new EuropeanExercise(ClosingDate);

            
            var option = new VanillaOption(optionPayoff, optionexercise);

            // input for black-model
            Handle<Quote> kospi200Option_Handle = new Handle<Quote>(new SimpleQuote(spotPrice));
            // QLNet's process takes the dividend curve second and the risk-free curve third. The
            // flat 1% curve therefore fills the dividend slot, and the loaded swap curve
            // discounts.
            var riskFreeRate = new FlatForward(calcDate,0.01, dayCounter_); var riskFreeRate_handle = new Handle<YieldTermStructure>(riskFreeRate);
            Handle<YieldTermStructure> underlyingCurve_handle = new Handle<YieldTermStructure>(underlyingCurve);
            BlackConstantVol volatility_ = new BlackConstantVol(calcDate, calendar_, volatility, dayCounter_);
            Handle<BlackVolTermStructure> volatility_handle = new Handle<BlackVolTermStructure>(volatility_);
            var kospi200OptionProcess = new GeneralizedBlackScholesProcess(kospi200Option_Handle,
                                                                    riskFreeRate_handle,
                                                                    underlyingCurve_handle,
                                                                    volatility_handle);
            var engine = new AnalyticEuropeanEngine(kospi200OptionProcess);
            option.setPricingEngine(engine);

            
            // NPV is per unit of index, so it is scaled by multiplier and quantity before storage.
            var NPV_kospi200Option = option.NPV();
            double multiplier = indexOptionDAO_.INDEX_MULTIPLIER;
            int quantity = indexOptionDAO_.QUANTITY;


            // database update
            clsHITM_FP_GREEKRESULT_TB new_result = new clsHITM_FP_GREEKRESULT_TB();
            new_result.FP_GREEKRESULT_ID = IDGenerator.getNewGreekResultID(indexOptionDAO_.INSTRUMENT_ID, calcDate_str);
            new_result.CALC_DT = calcDate_str;
            new_result.INSTRUMENT_ID = indexOptionDAO_.INSTRUMENT_ID;
            new_result.INSTRUMENT_TYP = indexOptionDAO_.INSTRUMENT_TYP;
            new_result.UNDERLYING_ID = "KOSPI200";
            new_result.UNDERLYING_VALUE = spotPrice;
            // Delta is scaled to value per 1% spot move for the whole position, e.g. delta 0.5,
            // spot 300, multiplier 250000, quantity 10 gives 3,750,000.
            new_result.DELTA = option.delta() * spotPrice / 100 * multiplier * quantity;
            new_result.GAMMA = 0.5 * (option.gamma() * spotPrice / 100) * multiplier * quantity;
            // QLNet vega is per unit of volatility, so dividing by 100 gives value per volatility
            // point.
            new_result.VEGA = option.vega() / 100 * multiplier *  quantity;
            new_result.CALC_PRICE = NPV_kospi200Option * multiplier * quantity;
            new_result.CALCULATED_FLAG = 1;
            new_result.CALCULATED_TIME = DateTime.Now.ToString("HHmmss");
            new_result.CALCULATE_TYP = 1000;

            // A zero count means no existing result row matched this instrument and date, and the
            // method reports that as an error.
            if (new_result.UpdateDateResult() == 0)
            { throw new Exception("update result fail. no exist , calcDate : " + calcDate.ToString("yyyyMMdd") + " , inst_id : " + new_result.INSTRUMENT_ID); }

        }

        public override void delete_instrument()
        {
            // The general record is deleted before the index-option record, both by this
            // instrument's id.
            baseDAO_.DeleteInst(baseDAO_.INSTRUMENT_ID);
            this.indexOptionDAO_.DeleteID();
        }

        public override void underlyingList(List<string> unders)
        {
            // Appends without checking for duplicates, so callers collecting underlyings across
            // instruments may see KOSPI200 more than once.
            unders.Add("KOSPI200");
        }
    }
}
