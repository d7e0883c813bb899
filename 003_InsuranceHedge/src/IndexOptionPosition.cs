using System;

using QLNet;

using DatabaseLayer;
using System.Windows.Controls;
using Newtonsoft.Json;



namespace InsuranceHedge
{
	public class IndexOptionPosition : Position
	{
		/// <summary>
		/// Quantity, notional, accounting and evaluation amounts are summed, and ACCOUNT_INDEX is
		/// quantity-weighted. A trade is treated as one direction only, and only one trade per day
		/// is expected.
		/// </summary>
		public override void cumulatePosition(Position tradePosition)
		{
			// The weighted average uses the held quantity, so it is taken before the quantities are summed.
			this.DAO_.ACCOUNT_INDEX = (this.DAO_.ACCOUNT_INDEX * this.DAO_.INSTRUMENT_QNT 
												+ tradePosition.DAO_.ACCOUNT_INDEX * tradePosition.DAO_.INSTRUMENT_QNT )
												/ (this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT); 
			this.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT; //힌 거래에서 동시의 매수 매도가 있을 수 있다. - not allowed
			this.DAO_.NOTIONAL_AMT = this.DAO_.NOTIONAL_AMT + tradePosition.DAO_.NOTIONAL_AMT; 
			this.DAO_.ACCOUNT_AMT = this.DAO_.ACCOUNT_AMT + tradePosition.DAO_.ACCOUNT_AMT; 
			// The summed accounting amount is divided by the combined quantity. For example, 10
			// held plus 10 traded with a combined ACCOUNT_AMT of 400 gives 20.
			this.DAO_.ACCOUNT_UNIT = this.DAO_.ACCOUNT_AMT / this.DAO_.INSTRUMENT_QNT;
			this.DAO_.EVAL_AMT = this.DAO_.EVAL_AMT + tradePosition.DAO_.EVAL_AMT;  
			this.DAO_.EVAL_PRICE = tradePosition.DAO_.EVAL_AMT / this.DAO_.INSTRUMENT_QNT;  
			this.DAO_.EVAL_ACCOUNT_PL =  this.DAO_.EVAL_AMT - this.DAO_.ACCOUNT_AMT;
			this.DAO_.TRADE_PROFIT = this.DAO_.TRADE_PROFIT + tradePosition.DAO_.TRADE_PROFIT; 
			this.DAO_.TRADE_LOSS = tradePosition.DAO_.TRADE_LOSS; //동일골인 날에 2개 트레이드가 있을 수 있다. - not allowed
			this.DAO_.TRADE_TOTAL = tradePosition.DAO_.TRADE_TOTAL; 
			this.DAO_.TRANSACTION_FEE = tradePosition.DAO_.TRANSACTION_FEE;
			this.DAO_.ETC_PL = tradePosition.DAO_.ETC_PL;  
			this.DAO_.TOTAL_ACCOUNT_PL = tradePosition.DAO_.TOTAL_ACCOUNT_PL;  
			this.DAO_.DAILY_EVAL_PL = tradePosition.DAO_.DAILY_EVAL_PL;   
			this.DAO_.DAILY_TOTAL_PL = tradePosition.DAO_.DAILY_TOTAL_PL; 
		}
		/// <summary>
		/// Rolls forward with the shared base copy only.
		/// </summary>
		public override Position nextDateClone(DateTime nextDate)
		{
			var ret = new IndexOptionPosition();
			this.nextDatepositionBaseCopy(ret,nextDate);
			return ret;
		}
		public override void calculatePL_impl()
		{

		}
	}

}
