/*
 * Holds an FX futures position that adds each trade's quantity to the held quantity and takes the
 * trade's amounts and P/L fields as they stand. Rolling forward builds a new FxFuturesPosition
 * through the shared base copy, which keeps the quantity and amounts and zeroes the trade P/L.
 */
using System;

using DatabaseLayer;
using Newtonsoft.Json;
using System.Windows.Controls;

namespace InsuranceHedge
{
	// FxFuturesPosition
	public class FxFuturesPosition : Position
	{
		public override void cumulatePosition(Position tradePosition)
		{
			// For example, 5 contracts held and a trade of -2 leave 3, and a trade that closes the
			// position leaves 0.
			this.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT;
			this.DAO_.NOTIONAL_AMT = tradePosition.DAO_.NOTIONAL_AMT;  
			this.DAO_.ACCOUNT_AMT = tradePosition.DAO_.ACCOUNT_AMT; 
			this.DAO_.ACCOUNT_UNIT = tradePosition.DAO_.ACCOUNT_UNIT;
			this.DAO_.ACCOUNT_INDEX = tradePosition.DAO_.ACCOUNT_INDEX;
			this.DAO_.EVAL_AMT = tradePosition.DAO_.EVAL_AMT; 
			this.DAO_.EVAL_PRICE = tradePosition.DAO_.EVAL_PRICE; 
			this.DAO_.EVAL_ACCOUNT_PL = tradePosition.DAO_.EVAL_ACCOUNT_PL; 
			this.DAO_.TRADE_PROFIT = tradePosition.DAO_.TRADE_PROFIT; 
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
			var ret = new FxFuturesPosition();
			this.nextDatepositionBaseCopy(ret,nextDate);
			return ret;
		}
		/// <summary>
		/// calculatePL runs this after setting its figures and before the update, and it adds
		/// nothing here.
		/// </summary>
		public override void calculatePL_impl()
		{

		}

	}
}
