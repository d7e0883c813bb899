/*
 * Holds an index futures position. Trades combine into a quantity-weighted average entry index and
 * a summed quantity, notional and evaluation amount. Rolling forward copies the carried fields
 * into a new IndexFututuesPosition through the shared base copy.
 */
using System;
using QLNet;
using System.Windows.Controls;


using DatabaseLayer;
using Newtonsoft.Json;

namespace InsuranceHedge
{
	public class IndexFututuesPosition :Position
	{
		public override void cumulatePosition(Position tradePosition)
		{
			// The weighted average uses the held quantity, so it is taken before the quantities are summed.
			this.DAO_.ACCOUNT_INDEX =(this.DAO_.ACCOUNT_INDEX * this.DAO_.INSTRUMENT_QNT 
												+ tradePosition.DAO_.ACCOUNT_INDEX * tradePosition.DAO_.INSTRUMENT_QNT )
												/ (this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT); 
			// With 10 held at index 300 and 10 traded at 310, the average above is 305 and the
			// quantity becomes 20. A trade that nets the quantity to zero leaves that average with
			// a zero divisor.
			this.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT ;
			this.DAO_.NOTIONAL_AMT = this.DAO_.NOTIONAL_AMT + tradePosition.DAO_.NOTIONAL_AMT ; 
			// Accounting amount and unit are zeroed, so EVAL_ACCOUNT_PL below equals the summed
			// evaluation amount.
			this.DAO_.ACCOUNT_AMT = 0;
			this.DAO_.ACCOUNT_UNIT = 0;
			this.DAO_.EVAL_AMT = this.DAO_.EVAL_AMT + tradePosition.DAO_.EVAL_AMT;  
			this.DAO_.EVAL_PRICE = tradePosition.DAO_.EVAL_AMT / this.DAO_.INSTRUMENT_QNT;  
			this.DAO_.EVAL_ACCOUNT_PL = this.DAO_.EVAL_AMT - this.DAO_.ACCOUNT_AMT;
			this.DAO_.TRADE_PROFIT = this.DAO_.TRADE_PROFIT + tradePosition.DAO_.TRADE_PROFIT; 
			this.DAO_.TRADE_LOSS = tradePosition.DAO_.TRADE_LOSS; 
			this.DAO_.TRADE_TOTAL = tradePosition.DAO_.TRADE_TOTAL; 
			this.DAO_.TRANSACTION_FEE = tradePosition.DAO_.TRANSACTION_FEE;  
			this.DAO_.ETC_PL = tradePosition.DAO_.ETC_PL;  
			this.DAO_.TOTAL_ACCOUNT_PL = tradePosition.DAO_.TOTAL_ACCOUNT_PL;   
			this.DAO_.DAILY_EVAL_PL = tradePosition.DAO_.DAILY_EVAL_PL;   
			this.DAO_.DAILY_TOTAL_PL = tradePosition.DAO_.DAILY_TOTAL_PL; 
		}
		public override Position nextDateClone(DateTime nextDate)
		{
			var ret = new IndexFututuesPosition();
			this.nextDatepositionBaseCopy(ret,nextDate);	
			return ret;
		}
		public override void calculatePL_impl()
		{

		}
	}
}
