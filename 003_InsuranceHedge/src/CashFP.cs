using System;
using System.Data;
using System.Windows.Controls;

using DatabaseLayer;
using System.Linq;
using Newtonsoft.Json;

namespace InsuranceHedge
{
	public class CurrencyCashPosition : Position
	{
		public CurrencyCashPosition() { }
		/// <summary>
		/// Quantity, notional, accounting amount, evaluation amount and trade profit are summed,
		/// and the other P/L fields take the trade's value. ACCOUNT_UNIT divides the summed
		/// accounting amount, and EVAL_PRICE the trade's evaluation amount, by the new combined
		/// quantity. For example, holding 100 plus a trade of 50 with a summed ACCOUNT_AMT of 600
		/// gives a unit of 4.
		/// </summary>
		public override void cumulatePosition(Position tradePosition)
		{
			this.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT;
			this.DAO_.NOTIONAL_AMT = this.DAO_.NOTIONAL_AMT + tradePosition.DAO_.NOTIONAL_AMT;
			this.DAO_.ACCOUNT_AMT = this.DAO_.ACCOUNT_AMT + tradePosition.DAO_.ACCOUNT_AMT;
			this.DAO_.ACCOUNT_UNIT = this.DAO_.ACCOUNT_AMT / this.DAO_.INSTRUMENT_QNT;
			this.DAO_.ACCOUNT_INDEX = tradePosition.DAO_.ACCOUNT_INDEX;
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
		/// <summary>
		/// The rolled cash row starts from the carried values. Its holding is then the sum of all
		/// cash movements for this book and currency in the in-stock table.
		/// </summary>
		public override Position nextDateClone(DateTime nextDate)
		{
			var ret = new CurrencyCashPosition();
			this.nextDatepositionBaseCopy(ret,nextDate);

			var dao_cash = new clsHITM_CASH_INSTOCK_TB();
			var q = dao_cash.SelectCashSumInBook(this.DAO_.BOOK_CD, this.DAO_.EVAL_CURR);
			
			foreach(var q1 in q.Select())
			{
				var q2 = clsHITM_CASH_INSTOCK_TB.Create(q1);
				// The sum already holds every movement, so it replaces the carried amounts.
				ret.DAO_.INSTRUMENT_QNT = q2.CASHFLOW;
				ret.DAO_.NOTIONAL_AMT = q2.NOTIONAL; 
				ret.DAO_.ACCOUNT_AMT = q2.CASHFLOW_DOMESTIC; 
				// Cash is held at a unit and index of 1, so its quantity equals its amount.
				ret.DAO_.ACCOUNT_UNIT  = 1;
				ret.DAO_.ACCOUNT_INDEX = 1; 
				ret.DAO_.EVAL_AMT = ret.DAO_.EVAL_AMT; 
				ret.DAO_.EVAL_PRICE = ret.DAO_.EVAL_PRICE; 
				ret.DAO_.EVAL_ACCOUNT_PL = ret.DAO_.EVAL_AMT - ret.DAO_.ACCOUNT_AMT;
				ret.DAO_.TRADE_PROFIT = ret.DAO_.TRADE_PROFIT; 
				// Trade loss and trade total are reset for every movement row, so the new day
				// holds no trade result.
				ret.DAO_.TRADE_LOSS  = 0; 
				ret.DAO_.TRADE_TOTAL = 0; 
				
			}

			return ret;	

		}
		public override void calculatePL_impl()
		{

		}

	}
	public class Ftp_DepositLoanPosition : Position
	{
		public Ftp_DepositLoanPosition() { }
		/// <summary>
		/// Uses the same accumulation rules as cash. Amounts are summed; the unit is the summed
		/// amount, and the price the trade amount, over the combined quantity.
		/// </summary>
		public override void cumulatePosition(Position tradePosition)
		{
			this.DAO_.INSTRUMENT_QNT = this.DAO_.INSTRUMENT_QNT + tradePosition.DAO_.INSTRUMENT_QNT;
			this.DAO_.NOTIONAL_AMT = this.DAO_.NOTIONAL_AMT + tradePosition.DAO_.NOTIONAL_AMT;
			this.DAO_.ACCOUNT_AMT = this.DAO_.ACCOUNT_AMT + tradePosition.DAO_.ACCOUNT_AMT;
			this.DAO_.ACCOUNT_UNIT = this.DAO_.ACCOUNT_AMT / this.DAO_.INSTRUMENT_QNT;
			this.DAO_.ACCOUNT_INDEX = tradePosition.DAO_.ACCOUNT_INDEX;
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
		/// <summary>
		/// Rolls forward with the shared base copy only.
		/// </summary>
		public override Position nextDateClone(DateTime nextDate)
		{
			var ret = new Ftp_DepositLoanPosition();
			this.nextDatepositionBaseCopy(ret,nextDate);
			return ret;

		}
		public override void calculatePL_impl()
		{

		}

	}
}
