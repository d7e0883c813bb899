/*
 * Exercises the table classes against the real database. Each test clears its tables, inserts
 * rows, and then checks what Select, SelectOwn, the update and delete helpers and the date-keyed
 * queries return. Properties assigned on a query object act as filters and unassigned ones do not,
 * which lets one object both filter and receive a row.
 */
using System;
using System.Data;
using DatabaseLayer;
using Xunit;

namespace Tests.Database
{
    /// <summary>The table classes of lib/DatabaseLayer against the real PostgreSQL database.</summary>
    [Collection("Database")]
    public class DatabaseLayerTests
    {
        public DatabaseLayerTests()
        {
            // This runs before each test, because xUnit creates a new instance per test.
            DataBaseConnection.Connect();
        }

        /// <summary>
        /// Inserts one curve row with all six columns set and fails the test at once if Insert
        /// reports failure.
        /// </summary>
        static void curve_row(string date, string curve, int rateTyp, int seq, string tenor, double rate)
        {
            clsHDAT_CURVEDATA_TB tb = new clsHDAT_CURVEDATA_TB();
            tb.REF_DT = date;
            tb.CURVE_CD = curve;
            tb.RATE_TYP = rateTyp;
            tb.TENOR_SEQ = seq;
            tb.TENOR = tenor;
            tb.RATE = rate;
            Assert.True(tb.Insert());
        }

        [Fact]
        public void Select_filters_on_assigned_columns_even_zero_and_appends_the_given_fragment()
        {
            // The table is emptied so that the row counts below are exact.
            clsHDAT_CURVEDATA_TB.TableClear();
            curve_row("20240102", "IRSKRW", 0, 2, "1Y", 0.035);
            curve_row("20240102", "IRSKRW", 0, 1, "3M", 0.031);
            // This row has the same curve but RATE_TYP 2, so it is the one the filter must drop.
            curve_row("20240102", "IRSKRW", 2, 1, "3M", 0.099);

            clsHDAT_CURVEDATA_TB q = new clsHDAT_CURVEDATA_TB();
            q.CURVE_CD = "IRSKRW";
            // RATE_TYP is set to 0, the int default, yet it still counts as a filter, so two rows
            // come back rather than three.
            q.RATE_TYP = 0;
            // The text is appended to the query, so rows come back ordered by TENOR_SEQ with the
            // 3M row, sequence 1, first.
            DataTable dt = q.Select("order by TENOR_SEQ");

            Assert.Equal(2, dt.Rows.Count);
            // Column 0 is REF_DT and column 5 is RATE, so column order follows the property order
            // used in curve_row.
            Assert.Equal("20240102", (string)dt.Rows[0][0]);
            Assert.Equal(0.031, (double)dt.Rows[0][5]);
            Assert.Equal("1Y", clsHDAT_CURVEDATA_TB.Create(dt.Rows[1]).TENOR);
            // A fresh object has nothing assigned and so no filter, which returns all three rows.
            Assert.Equal(3, new clsHDAT_CURVEDATA_TB().Select().Rows.Count);
        }

        [Fact]
        public void SelectOwn_copies_the_first_row_and_leaves_fields_alone_when_none_match()
        {
            clsMAST_BOOKINFO_TB.TableClear();
            clsMAST_BOOKINFO_TB book = new clsMAST_BOOKINFO_TB();
            book.BOOK_CD = "ROOTBOOK";
            book.PARENT_BOOK_CD = "ANCESTOR";
            book.OPEN_DT = "20240101";
            book.Insert();

            clsMAST_BOOKINFO_TB root = new clsMAST_BOOKINFO_TB();
            root.PARENT_BOOK_CD = "ANCESTOR";
            // With only PARENT_BOOK_CD assigned, SelectOwn returns the match count and copies the
            // first matching row into the object's other fields.
            Assert.Equal(1, root.SelectOwn());
            Assert.Equal("ROOTBOOK", root.BOOK_CD);
            Assert.Equal("20240101", root.OPEN_DT);

            clsMAST_BOOKINFO_TB none = new clsMAST_BOOKINFO_TB();
            none.PARENT_BOOK_CD = "ANCESTOR2";
            // When nothing matches, SelectOwn returns 0 and leaves the fields unassigned.
            Assert.Equal(0, none.SelectOwn());
            Assert.Null(none.BOOK_CD);
        }

        [Fact]
        public void Update_by_key_sets_only_the_assigned_columns_and_delete_counts_rows()
        {
            clsHDAT_BATCHJOB_RESULT_TB.TableClear();
            clsHDAT_BATCHJOB_RESULT_TB job = new clsHDAT_BATCHJOB_RESULT_TB();
            job.CALC_DT = "20240102";
            job.START_TIME = "09:00:00";
            job.STATUS = 1;
            // The same object is inserted twice, changing only BATCH_JOB_ID, which gives two rows
            // for 20240102.
            foreach (int id in new[] { 100, 200 })
            {
                job.BATCH_JOB_ID = id;
                job.Insert();
            }

            clsHDAT_BATCHJOB_RESULT_TB err = new clsHDAT_BATCHJOB_RESULT_TB();
            err.CALC_DT = "20240102";
            err.BATCH_JOB_ID = 200;
            err.STATUS = (int)clsHDAT_BATCHJOB_RESULT_TB.JOB_STATUS.ERROR;
            // The update is keyed on CALC_DT and BATCH_JOB_ID and returns the number of rows
            // changed, here only job 200.
            Assert.Equal(1, err.UpdateBatch());

            clsHDAT_BATCHJOB_RESULT_TB read = new clsHDAT_BATCHJOB_RESULT_TB();
            read.CALC_DT = "20240102";
            read.BATCH_JOB_ID = 200;
            read.SelectOwn();
            Assert.Equal((int)clsHDAT_BATCHJOB_RESULT_TB.JOB_STATUS.ERROR, read.STATUS);
            // START_TIME was never assigned on err, so the update left the inserted value in
            // place.
            Assert.Equal("09:00:00", read.START_TIME);

            err.BATCH_JOB_ID = 300;
            // Key 300 matches no row, so 0 rows are updated.
            Assert.Equal(0, err.UpdateBatch());
            // DeleteDate removes every row with job's CALC_DT, which covers both jobs.
            Assert.Equal(2, job.DeleteDate());
            Assert.Equal(0, new clsHDAT_BATCHJOB_RESULT_TB().Select().Rows.Count);
        }

        [Fact]
        public void Greek_result_rows_are_found_by_SEQ_1_and_updated_by_date_instrument_underlying()
        {
            clsHITM_FP_GREEKRESULT_TB.TableClear();
            clsHITM_FP_GREEKRESULT_TB empty = new clsHITM_FP_GREEKRESULT_TB();
            empty.CALC_DT = "20240102";
            empty.INSTRUMENT_ID = "KRS1A0009789";
            // Two rows share the date and instrument: SEQ 1 with underlying CD91 and SEQ 2 with
            // SCEN1.
            foreach (int seq in new[] { 1, 2 })
            {
                empty.SEQ = seq;
                empty.UNDERLYING_ID = seq == 1 ? "CD91" : "SCEN1";
                empty.Insert();
            }

            clsHITM_FP_GREEKRESULT_TB calc = new clsHITM_FP_GREEKRESULT_TB();
            calc.CALC_DT = "20240102";
            calc.INSTRUMENT_ID = "KRS1A0009789";
            calc.UNDERLYING_ID = "CD91";
            calc.CALC_PRICE = 123.5;
            calc.CALCULATE_TYP = (int)clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type.CALC_NORMAL;
            // The update matches on date, instrument and underlying, so only the CD91 row (SEQ 1)
            // changes.
            Assert.Equal(1, calc.UpdateDateResult());

            clsHITM_FP_GREEKRESULT_TB first = new clsHITM_FP_GREEKRESULT_TB();
            first.CALC_DT = "20240102";
            first.INSTRUMENT_ID = "KRS1A0009789";
            first.SEQ = 1;
            Assert.Equal(1, first.SelectOwn());
            Assert.Equal(123.5, first.CALC_PRICE);

            // Passing the instrument deletes both of its rows for that date.
            Assert.Equal(2, first.DeleteDate("KRS1A0009789"));
        }

        [Fact]
        public void Date_keyed_queries_give_the_max_date_and_the_lists_for_a_date()
        {
            clsHDAT_CURVEDATA_TB.TableClear();
            clsHDAT_MARKETDATA_TB.TableClear();
            // An empty table yields an empty string rather than null.
            Assert.Equal("", new clsHDAT_CURVEDATA_TB().SelectMaxDateSelect());
            Assert.Equal("", new clsHDAT_MARKETDATA_TB().SelectMaxDateSelect());

            curve_row("20240102", "IRSKRW", 0, 1, "3M", 0.031);
            curve_row("20240105", "IRSKRW", 0, 1, "3M", 0.032);
            curve_row("20240105", "KTB", 0, 1, "3M", 0.030);
            curve_row("20240110", "KTB", 0, 1, "3M", 0.029);
            clsHDAT_MARKETDATA_TB md = new clsHDAT_MARKETDATA_TB();
            md.REF_DT = "20240105";
            md.INDEX_CD = "CD91";
            md.LAST = 3.5;
            md.Insert();

            clsHDAT_CURVEDATA_TB curve = new clsHDAT_CURVEDATA_TB();
            // This is the maximum date over all curves, here the KTB row of 10 January.
            Assert.Equal("20240110", curve.SelectMaxDateSelect());
            Assert.Equal("20240105", md.SelectMaxDateSelect());
            DataTable list = curve.SelectCurveListSelect(new DateTime(2024, 1, 5));
            // On 5 January both curves exist and come back in the order IRSKRW, KTB.
            Assert.Equal(new[] { "IRSKRW", "KTB" }, new[] { (string)list.Rows[0][0], (string)list.Rows[1][0] });
            Assert.Equal("CD91", (string)md.SelectIndexListSelect(new DateTime(2024, 1, 5)).Rows[0][0]);
            // IRSKRW has rows on 2 and 5 January only.
            Assert.Equal(2, curve.SelectDates("IRSKRW").Rows.Count);

            // For IRSKRW the dates are 2 and 5 January, and only the one-tenor 5 January row is
            // expected as the latest up to 8 January.
            DataTable latest = curve.SelectMaxDateCurveSelect(new DateTime(2024, 1, 8), "IRSKRW", clsHDAT_CURVEDATA_TB.RATE_TYP_Type.MarketDataAsset);
            Assert.Single(latest.Rows);
            Assert.Equal("20240105", (string)latest.Rows[0][0]);
        }

        [Fact]
        public void Create_from_a_row_keeps_values_and_leaves_null_columns_at_default_under_either_trade_name()
        {
            clsHITM_TRADEINFO_TB.TableClear();
            clsHITM_TRADEINFO_TB trade = new clsHITM_TRADEINFO_TB();
            trade.TRADE_ID = "T2401021000029";
            trade.TRADE_DT = "20240102";
            trade.TRADE_SEQ = 3;
            trade.TRADE_QNT = 10;
            trade.Insert();

            // A second class reads the same rows, filtered here only on TRADE_DT.
            clsLORVIVIO_TRADEINFO_TB filter = new clsLORVIVIO_TRADEINFO_TB();
            filter.TRADE_DT = "20240102";
            DataRow row = filter.Select().Rows[0];
            // Create builds the HITM class from a row selected through the other class.
            clsHITM_TRADEINFO_TB back = clsHITM_TRADEINFO_TB.Create(row);

            Assert.Equal(3, back.TRADE_SEQ);
            Assert.Equal(10.0, back.TRADE_QNT);
            // COUNTER_ID was never inserted, so its null column leaves the property null.
            Assert.Null(back.COUNTER_ID);
            // the read-back object filters on the columns it got, so it finds its own row
            Assert.Single(back.Select().Rows);
        }

        [Fact]
        public void File_history_keeps_one_row_per_path_and_lists_the_most_recent_first()
        {
            clsSCENARIO_FILE_HISTORY_TB.TableClear();
            foreach (string[] f in new[] { new[] { "a.xens", "20240101090000" }, new[] { "b.xens", "20240102090000" }, new[] { "a.xens", "20240103090000" } })
            {
                clsSCENARIO_FILE_HISTORY_TB tb = new clsSCENARIO_FILE_HISTORY_TB();
                // Deleting the path first keeps at most one row per path, so the second a.xens
                // replaces the first.
                tb.DeleteFullPath("/x/" + f[0]);
                tb.FILE_NM = f[0];
                tb.FILE_FULLPATH = "/x/" + f[0];
                tb.OPEN_TIME = f[1];
                tb.Insert();
            }

            DataTable recent = new clsSCENARIO_FILE_HISTORY_TB().SelectRecent(20);
            // Only two paths remain, and a.xens with OPEN_TIME 20240103090000 comes first as the
            // newest.
            Assert.Equal(2, recent.Rows.Count);
            Assert.Equal("/x/a.xens", clsSCENARIO_FILE_HISTORY_TB.Create(recent.Rows[0]).FILE_FULLPATH);
            // The argument caps the row count.
            Assert.Single(new clsSCENARIO_FILE_HISTORY_TB().SelectRecent(1).Rows);
        }

        [Fact]
        public void User_key_is_saved_under_the_email_and_the_last_user_is_found()
        {
            clsSYS_USER_INFO_TB.TableClear();
            UserModel first = new UserModel { EmailAddress_ = "a@mail.example", Modulus_ = "m1", Exponent_ = "e1" };
            first.save_using_email();
            new clsSYS_USER_INFO_TB { EMAIL = "b@mail.example", LASTTIMESTAMP = "20000101000000" }.Insert();
            first.Modulus_ = "m2";
            // Saving again under the same email is expected to update that user's row, not add
            // one.
            first.save_using_email();

            clsSYS_USER_INFO_TB last = new clsSYS_USER_INFO_TB();
            // This orders by LASTTIMESTAMP descending, returns the row count (2, one per email)
            // and fills the object from the top row.
            Assert.Equal(2, last.SelectOwn_Last("LASTTIMESTAMP", "DESC"));
            UserModel loaded = new UserModel { EmailAddress_ = last.EMAIL };
            Assert.Equal(1, loaded.select_using_email());
            Assert.Equal("m2", loaded.Modulus_);
            // Only Modulus_ changed before the second save, so Exponent_ keeps e1.
            Assert.Equal("e1", loaded.Exponent_);
        }

        [Fact]
        public void System_variable_is_written_once_and_read_back_by_name()
        {
            clsSET_SYSTEM_VARIABLE_TB.TableClear();
            clsSET_SYSTEM_VARIABLE_TB sys = new clsSET_SYSTEM_VARIABLE_TB();
            sys.UpdateVARIABLE(clsSET_SYSTEM_VARIABLE_TB.SAVELOCATION, "/old");
            // The second write for the same name must leave a single row holding the newer value.
            sys.UpdateVARIABLE(clsSET_SYSTEM_VARIABLE_TB.SAVELOCATION, "/new");

            sys.VARIABLE_NM = clsSET_SYSTEM_VARIABLE_TB.SAVELOCATION;
            // Exactly one row for the name proves that the variable was not written twice.
            Assert.Equal(1, sys.SelectOwn());
            Assert.Equal("/new", sys.VALUE);
        }
    }
}
