/*
 * Represents one book of positions, identified by its book code, and loads and inserts its day
 * positions through DayPositions. A book built from a UI name first looks up its master row for
 * the code, then loads itself and its child books. Positions for a date are loaded into
 * DayPositions_ and written back by booking. makePositionFromPreDate rolls an earlier date's rows
 * forward on a separate list.
 */
using System;
using System.Windows;
using System.Windows.Controls;


using DatabaseLayer;

namespace InsuranceHedge
{
	public class FinanceBook : IBook
	{
		public FinanceBook(string bookCode)
		:base(bookCode)
		{
			DayPositions_ = new DayPositions();
		}

		public DayPositions DayPositions_ { get; set; }

		/// <summary>
		/// The name lookup runs before the constructor because the book code passed to it is read
		/// from the selected master row.
		/// </summary>
		public static FinanceBook CreateBookFromUI(string bookName)
		{
			var q = new clsMAST_BOOKINFO_TB();
			q.BOOK_NM = bookName;
			q.SelectOwn();
			FinanceBook book = new FinanceBook(q.BOOK_CD);
			book.thisBookLoad();
			book.childBookLoad();
			return book;
		}
		public string book_insertQuery()
		{
			string query = "";
			return query;
		}


		public void loadPosition(DateTime refDate)
		{
			DayPositions_.loadPosition(refDate);
		}

		public ProfitLoss profitLoss(DateTime refDate)
		{
			ProfitLoss r = new ProfitLoss();
			return r;
		}
		public void doBooking()
		{
		}
		/// <summary>
		/// Rolls this book's positions stored for preDate forward to refDate and inserts them. The
		/// result is not kept in DayPositions_.
		/// </summary>
		public void makePositionFromPreDate(DateTime preDate,DateTime refDate)
		{
			DayPositions dp = new DayPositions();
			dp.loadPosition(preDate);
			// loadPosition reads rows for the date without filtering by book, so rows of other
			// books are dropped before rolling forward.
			dp.PositionList_.RemoveAll(x => x.DAO_.BOOK_CD != this.bookCode_);
			DayPositions p = dp.nextDateClone(refDate);
			p.insertALL();
		}

		public void evaluate(DateTime refDate)
		{
		}
		public void liveEvaluate(DateTime refTime)
		{

		}

		public DayPositions getHistoryPosition(DateTime refDate)
		{
			DayPositions dp = new DayPositions();
			return dp;
		}
		public DayPositions preDayPositions(DateTime tradingDate)
		{
			DayPositions dp = new DayPositions();
			dp.loadPosition(tradingDate);
			return dp;
		}

	
		public void booking()
		{
			// Inserts whatever DayPositions_ holds, so loadPosition or other filling must come
			// first.
			DayPositions_.insertALL();
		}

		public	string getCashID(string currecy)
		{
			var fpCash = new clsMAST_FP_INSTRUMENT_TB();
			fpCash.BOOK_CD = this.bookCode_;
			fpCash.FP_MASTER_TYP = 7000;
			fpCash.CURR = currecy;
			var q = fpCash.SelectOwn();
			// Exactly one cash instrument must match the book, type 7000 and the currency. Zero or
			// several matches throw, with the count appended.
			if(q != 1)
			{
				throw new Exception("too many result or empty"+q);
			}
			return fpCash.INSTRUMENT_ID;
		}
	}
}
