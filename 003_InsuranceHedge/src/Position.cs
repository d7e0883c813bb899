/*
 * Holds one instrument's stored position row for a date, together with the instrument object it
 * refers to. CreatePosition builds the concrete position type from the row's master type code.
 * Each subtype's nextDateClone uses the shared base copy to roll a row to a later date with trade
 * P/L cleared. calculatePL reads the instrument's evaluated price for the reference date, compares
 * it with the previous business day's row, lets the subtype adjust the figures and then writes the
 * row back.
 */
using System;
using DatabaseLayer;


namespace InsuranceHedge
{
	/// <summary>
	/// Financial_Product 의 보유량을 관리
	/// </summary>
	public abstract class Position
	{
		/// <summary>
		/// The database row that carries quantity, amounts and P/L. Subclasses read and write it
		/// directly.
		/// </summary>
		public clsHITM_FP_POSITION_TB DAO_;
		public DateTime ReferenceDateTime_ { get; set; }
		public Financial_instrument Financial_instrument_ { get; set; }

		public Position()
		{
		}

		public void clearPL()
		{
		}
		public abstract void cumulatePosition(Position tradePosition);

		protected void nextDatepositionBaseCopy(Position position,DateTime nextDate)
		{
			position.Financial_instrument_ = this.Financial_instrument_;
			position.DAO_ = new clsHITM_FP_POSITION_TB();
			position.ReferenceDateTime_ = nextDate;
			// A new ID is generated from the instrument and the new date, so the copy is a
			// separate row and does not update the old one.
			position.DAO_.POSITION_ID = IDGenerator.getNewPositionID(this.DAO_.INSTRUMENT_ID,nextDate.ToString("yyyyMMdd")); 
			position.DAO_.FP_MASTER_TYP = this.DAO_.FP_MASTER_TYP;
			position.DAO_.POSITION_DT = nextDate.ToString("yyyyMMdd");
			position.DAO_.INSTRUMENT_ID = this.DAO_.INSTRUMENT_ID;
			position.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT;
			position.DAO_.EVAL_CURR = this.DAO_.EVAL_CURR;
			position.DAO_.CURR_RATE = this.DAO_.CURR_RATE;
			position.DAO_.NOTIONAL_AMT = this.DAO_.NOTIONAL_AMT;
			position.DAO_.ACCOUNT_AMT = this.DAO_.ACCOUNT_AMT;
			position.DAO_.ACCOUNT_UNIT = this.DAO_.ACCOUNT_UNIT;
			position.DAO_.ACCOUNT_INDEX = this.DAO_.ACCOUNT_INDEX;
			position.DAO_.EVAL_AMT = this.DAO_.EVAL_AMT;
			position.DAO_.EVAL_PRICE = this.DAO_.EVAL_PRICE;
			position.DAO_.EVAL_ACCOUNT_PL = this.DAO_.EVAL_ACCOUNT_PL;
			position.DAO_.TRADE_PROFIT = 0;// 0으로 재설정
			position.DAO_.TRADE_LOSS = 0;
			position.DAO_.TRADE_TOTAL = 0;
			position.DAO_.TRANSACTION_FEE = 0;
			position.DAO_.ETC_PL = 0;
			position.DAO_.TOTAL_ACCOUNT_PL = this.DAO_.TOTAL_ACCOUNT_PL;
			position.DAO_.DAILY_EVAL_PL = this.DAO_.DAILY_EVAL_PL;
			// Along with the zeroed trade fields, the daily total starts at zero. Quantity,
			// amounts, evaluation fields, TOTAL_ACCOUNT_PL and DAILY_EVAL_PL carry over unchanged.
			position.DAO_.DAILY_TOTAL_PL = 0;
			position.DAO_.BOOK_CD = this.DAO_.BOOK_CD;
		}

		public static Position CreatePosition(clsHITM_FP_POSITION_TB clsTB)
		{
			int masterType = clsTB.FP_MASTER_TYP;
			DateTime refDate = ConvertingTool.ToDateTime(clsTB.POSITION_DT);
			// Uses the same type codes as Financial_instrument.CreateInstrument and pairs each
			// position type with a new instrument object of the matching type.
			if(masterType==410)
			{
				var ret = new IndexFututuesPosition();				
				ret.ReferenceDateTime_ = refDate;
				ret.DAO_ = clsTB;
				ret.Financial_instrument_ = new Kospi200Index_futures();
				return ret;
			}
			else if(masterType==2800)
			{
				var ret = new VanillaIRSPosition();				
				ret.ReferenceDateTime_ = refDate;
				ret.DAO_ = clsTB;
				ret.Financial_instrument_ = new VanillaIRS_instrument();
				return ret;
			}
			else if(masterType==2801)
			{
				var ret = new SwapPosition();
				ret.ReferenceDateTime_ = refDate;
				ret.DAO_ = clsTB;
				ret.Financial_instrument_ = new Vanilla_Swap();
				return ret;
			}
			else if(masterType==800)
			{
				var ret = new Ftp_DepositLoanPosition();
				ret.ReferenceDateTime_ = refDate;
				ret.DAO_ = clsTB;
				ret.Financial_instrument_ = new Ftp_DepositLoan();
				return ret;
			}
			else if(masterType==7000)
			{
				var ret = new CurrencyCashPosition();
				ret.ReferenceDateTime_ = refDate;
				ret.DAO_ = clsTB;
				ret.Financial_instrument_ = new CurrencyCash("KRW");

				return ret;
			}
			else if( masterType == 420 || masterType == 430)
			{
				var ret = new IndexOptionPosition();				
				ret.ReferenceDateTime_ = refDate;
				ret.DAO_ = clsTB;
				ret.Financial_instrument_ = new Kospi200Index_option();

				return ret;
			}
			else
			{
				// Any other code gives an UnknownTypePosition whose Financial_instrument_ stays
				// unset.
				var retUnknown = new UnknownTypePosition();
				retUnknown.ReferenceDateTime_ = refDate;
				retUnknown.DAO_ = clsTB;
				return retUnknown;

			}
		}
		public abstract Position nextDateClone(DateTime nextDate);

		public void calculatePL()
		{
			var calendarDB = new CalendarManager(ReferenceDateTime_, clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.Korea);
			//평가금액을 구해야함; DB 저장된 결과값을 참조함
			// 헷지유니버스의 정보에서 평가 금액들을 가져와서 반영..
			var dao_result = new clsHITM_FP_GREEKRESULT_TB();
			dao_result.CALC_DT = this.ReferenceDateTime_.ToString("yyyyMMdd");
			dao_result.INSTRUMENT_ID = this.DAO_.INSTRUMENT_ID;
			// SEQ 1 is the first underlying's row in the layout written by build_emptyResult, and
			// its CALC_PRICE is used as the evaluation.
			dao_result.SEQ = 1;
			var q = dao_result.SelectOwn();
			// A missing result row stops the calculation before any position field changes.
			if(q==0){throw new Exception("no exist");}
			var calcPrice = dao_result.CALC_PRICE;
			var qnt = this.DAO_.INSTRUMENT_QNT;

			var dao_master = new clsMAST_FP_INSTRUMENT_TB();

			this.DAO_.EVAL_AMT = Math.Round(calcPrice );
			// CALC_PRICE is treated as the whole position's value, so the unit price divides it by
			// the quantity. For example, 1,000,000 over 20 gives 50,000.
			this.DAO_.EVAL_PRICE = Math.Round(calcPrice / qnt);
			this.DAO_.EVAL_ACCOUNT_PL = Math.Round(this.DAO_.EVAL_AMT - this.DAO_.ACCOUNT_AMT);
			this.DAO_.ETC_PL = 0;
			// The fee is stored as a positive amount, so it is taken off.
			this.DAO_.TOTAL_ACCOUNT_PL = Math.Round(this.DAO_.EVAL_ACCOUNT_PL + this.DAO_.TRADE_TOTAL - this.DAO_.TRANSACTION_FEE);

			// The previous business day comes from the Korea calendar. Round-tripping through
			// yyyyMMdd drops the time of day first.
			DateTime preBDay = calendarDB.preBusinessDay(ConvertingTool.ToDateTime( ReferenceDateTime_.ToString("yyyyMMdd")));
			var posDAO = new clsHITM_FP_POSITION_TB();
			posDAO.POSITION_DT = preBDay.ToString("yyyyMMdd");
			posDAO.INSTRUMENT_ID = this.DAO_.INSTRUMENT_ID;
			posDAO.SelectOwn();
			// This is the change in evaluation amount since the previous business day. For
			// example, 1,050 against 1,000 gives 50, and the daily total adds the trade total and
			// other P/L to it.
			this.DAO_.DAILY_EVAL_PL = Math.Round(this.DAO_.EVAL_AMT - posDAO.EVAL_AMT);
			this.DAO_.DAILY_TOTAL_PL = Math.Round(this.DAO_.TRADE_TOTAL + this.DAO_.ETC_PL + this.DAO_.DAILY_EVAL_PL);


			
			// The subtype hook runs after the base figures are set and before the update, so its
			// changes are saved with them.
			this.calculatePL_impl();

			// Zero updated rows and more than one updated row both throw, naming the instrument ID
			// and position date.
			if(this.DAO_.UpdateCalculatedPosition()==0)
			{
				throw new Exception("update fail :"+this.DAO_.INSTRUMENT_ID+" "+DAO_.POSITION_DT);
			}
			else if(this.DAO_.UpdateCalculatedPosition()>1)
			{
				throw new Exception("too many updated :"+this.DAO_.INSTRUMENT_ID+" "+DAO_.POSITION_DT);
			}
		
		}
		public abstract void calculatePL_impl();

	}	
}
