/*
 * Base for priced instruments, each holding a master row and writing result rows per date.
 * CreateInstrument picks the concrete type from the master type code, attaches the row and can
 * load details; unmatched codes keep an Unknown_fi_instrument. build_emptyResult writes zeroed
 * greek rows, one per underlying and then one per scenario of the master type, and clears that
 * date's cash-flow results. reset_result uses it after deleting a date's results. build_position
 * rolls a stored position from one date to the next through Position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Newtonsoft.Json;

using DatabaseLayer;

using System.Windows.Controls;
using System.IO;
namespace InsuranceHedge
{
	
	public abstract class Financial_instrument
	{
		public InstrumentType InstrumentType_;
	
		public enum InstrumentType
		{
			Bond,DepositLoan,Futurs,Option,Forward,Stock,Index,Swap,ELS,DLS,ABCP,Money_Cash,Unknown
		}

		public Financial_instrument()
		{
			 // The master row exists from construction so loadFPMaster and the booking methods can
			 // fill it. CreateInstrument replaces it with the row it is given.
			 baseDAO_ = new clsMAST_FP_INSTRUMENT_TB();
		}
		// 정체성을 찾아줌
		public clsMAST_FP_INSTRUMENT_TB baseDAO_ { get; set; }
		
		public abstract void calculate(DateTime calcDate, FP_Parameter fp_parameter);

		public void delete_all_result()
		{
			// Removes greek and cash-flow results for this instrument ID across every date.
			string id = this.baseDAO_.INSTRUMENT_ID;
			var clsTB = new clsHITM_FP_GREEKRESULT_TB();
			clsTB.DeleteInst(id);
			var clsTBCashHoiw = new clsHITM_FP_CASHFLOWRESULT_TB();
			clsTBCashHoiw.DeleteInst(id);
		}
		public void delete_result(DateTime calcDate,string instID)
		{
			// Converts the date to the yyyyMMdd text that the result tables are keyed on, then
			// defers to the type's override.
			this.delete_result(calcDate.ToString("yyyyMMdd"),instID);
		}
		public abstract void delete_result(string calcDateStr,string instID);

		/// <summary>
		/// delete_result of the types whose calculate only updates result rows: the date's results
		/// are cleared and its empty rows built again.
		/// </summary>
		protected void reset_result(string calcDateStr,string instID)
		{
			var result = new clsHITM_FP_GREEKRESULT_TB();
			result.CALC_DT = calcDateStr;
			result.DeleteDate(instID);
			build_emptyResult(ConvertingTool.ToDateTime(calcDateStr));
		}

		public void fpMasterBaseBooking(DateTime bookingDate,string book_cd)
		{
			this.baseDAO_.BOOK_CD = book_cd;
			this.baseDAO_.BOOKED_DT = bookingDate.ToString("yyyyMMdd");
			this.baseDAO_.Insert();
		}

		public void loadFPMaster(string instID)
		{
			this.baseDAO_.INSTRUMENT_ID = instID;
			// A zero row count means the ID is absent from the master table, and that throws
			// instead of leaving a blank master.
			if( this.baseDAO_.SelectOwn()==0)
			{throw new Exception("fp master information does not exist : "+instID);}
		}
		public abstract void bookingMaster(DateTime bookingDate,string book_cd);
		public abstract void loadDetail(string inst_cd);
		public abstract void loadCashflow();//출력을 위한 캐쉬플로우
		public abstract void delete_instrument();
		public abstract Control view(bool isBooked = false);
		public abstract void underlyingList(List<string> unders);
		public abstract void setParameter(DateTime refDate);
		public abstract void result_load_db(DateTime calcDate, string instrumentid, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType);
		

		public static Financial_instrument CreateInstrument(clsMAST_FP_INSTRUMENT_TB tb,bool detailLoad = true)
		{
			// 410 gives Kospi200Index_futures, 420 or 430 Kospi200Index_option, 2800
			// VanillaIRS_instrument, 2801 Vanilla_Swap, 800 Ftp_DepositLoan and 7000 CurrencyCash
			// with KRW. Any other code keeps the placeholder.
			int type = tb.FP_MASTER_TYP;
			Financial_instrument fi = new Unknown_fi_instrument(); // 아무 의미없는 인스턴스..
			if(type == 410)
			{
				fi = new Kospi200Index_futures();
			
			}
			else if(type == 420 || type == 430)
			{
				fi = new Kospi200Index_option();
				
			}
			else if(type == 2800)
			{
				fi = new VanillaIRS_instrument();
				
			}
			else if(type == 2801)
			{
				fi = new Vanilla_Swap();
				
			}
			else if(type == 800)
			{
				fi = new Ftp_DepositLoan();
				
			}
			else if(type == 7000)
			{
				fi = new CurrencyCash("KRW");
				
			}
			fi.baseDAO_ = tb;
			// Passing detailLoad as false leaves only the master row attached and skips the type's
			// detail load.
			if(detailLoad)
			{
			fi.loadDetail(tb.INSTRUMENT_ID);
			}
			return fi;
		}
		public void build_position(DateTime preDate, DateTime nextDate)
		{
			var posTB = new clsHITM_FP_POSITION_TB();
			posTB.POSITION_DT = preDate.ToString("yyyyMMdd");
			posTB.INSTRUMENT_ID = this.baseDAO_.INSTRUMENT_ID;
			// Nothing is written when no position exists for preDate. Otherwise the stored row is
			// rolled to nextDate, with trade P/L zeroed, and inserted.
			if(posTB.SelectOwn()!=0)
			{
				Position pos = Position.CreatePosition(posTB);// 상품유형과 무관하게 첫 position은 trade항목이 0인 것이다.
				pos.DAO_ = posTB;
				Position nextPos = pos.nextDateClone(nextDate);
				nextPos.DAO_.Insert();
			}
		}
		public virtual void build_emptyResult(DateTime refDate)
		{
			var dao = new clsHITM_FP_GREEKRESULT_TB();
			var refDateStr = refDate.ToString("yyyyMMdd");
			var unders = new List<string>();
			this.underlyingList(unders);

			// One ID is generated for the instrument and date and reused on every row written
			// below. The rows differ by SEQ.
			dao.FP_GREEKRESULT_ID = IDGenerator.getNewGreekResultID(this.baseDAO_.INSTRUMENT_ID, refDateStr);
			dao.CALC_DT = refDateStr;
			dao.INSTRUMENT_ID = this.baseDAO_.INSTRUMENT_ID;
			dao.INSTRUMENT_TYP = this.baseDAO_.FP_MASTER_TYP;			
			// SEQ starts at 1 for the first underlying and continues through the scenarios. For
			// example, two underlyings and three scenarios give SEQ 1 to 5.
			int seq = 1;
			foreach(var under in unders)
			{
				dao.UNDERLYING_ID = under;				
				dao.UNDERLYING_VALUE = 0;
				dao.SEQ = seq;
				dao.DELTA = 0;
				dao.GAMMA = 0;
				dao.VEGA = 0;
				dao.CALC_PRICE = 0;
				dao.CALCULATED_FLAG = 0; //not calculated
				dao.CALCULATED_TIME = "";
				dao.CALCULATE_TYP = 0;
				dao.Insert();
				seq++;
			}

			var cenario = new clsSET_SCENARIO_TB();
			cenario.FP_MASTER_TYP = this.baseDAO_.FP_MASTER_TYP;
			DataTable rs = cenario.Select();
			foreach(DataRow row in rs.Select())
			{
				var one = clsSET_SCENARIO_TB.Create(row);
				// Scenario rows reuse the zeroed fields set in the loop above and change only the
				// underlying ID and SEQ.
				dao.UNDERLYING_ID = one.SCENARIO_CD;
				dao.SEQ = seq;
				dao.Insert();
				seq++;
			}

			var cashflowDAO = new clsHITM_FP_CASHFLOWRESULT_TB();
			// Cash-flow results for the date are removed, so only the empty greek rows remain for
			// it.
			cashflowDAO.DeleteInstDate(refDateStr,this.baseDAO_.INSTRUMENT_ID);
		}
		public virtual string build_json()
		{
			StringBuilder sw = new StringBuilder();
			// Writes through a JsonTextWriter over a StringWriter and returns the text gathered in
			// the StringBuilder.
			StringWriter Tsw = new StringWriter(sw);
			JsonWriter jw = new JsonTextWriter(Tsw);

			build_json(jw);

			return sw.ToString();
		}
		public void build_json(JsonWriter jw)
		{
		}
	}
}
