/*
 * Checks three things against the shared database. The calendar manager does Korean business-day
 * arithmetic with both built-in and stored holidays. Opening the connection recreates a dropped
 * table. Every table class's parameterless Select returns one column per upper-case writable
 * property.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using DatabaseLayer;
using Xunit;

namespace Tests.Database
{
    [Collection("Database")]
    public class CalendarAndConnectionTests
    {
        public CalendarAndConnectionTests()
        {
            // xUnit builds a new instance for each test, so the connection is opened before every
            // test.
            DataBaseConnection.Connect();
        }

        [Fact]
        public void Korean_business_days_skip_weekends_public_and_stored_holidays()
        {
            // Stored holidays are cleared so that only weekends and built-in public holidays
            // affect the first assertions.
            clsHITM_CALENDAR_TB.TableClear();
            CalendarManager cal = new CalendarManager(new DateTime(2024, 9, 19), clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.KOREA);
            // Chuseok 2024 is 16-18 September.
            Assert.Equal(new DateTime(2024, 9, 13), cal.preBusinessDay(new DateTime(2024, 9, 19)));
            // 16 September is a holiday, and the adjustment rolls forward past 17 and 18 to
            // Thursday 19.
            Assert.Equal(new DateTime(2024, 9, 19), cal.adjust(new DateTime(2024, 9, 16)));
            // 31 August 2024 is a Saturday: modified following stays in August.
            Assert.Equal(new DateTime(2024, 8, 30), cal.adjust(new DateTime(2024, 7, 31), "1M", BusinessDayConv.MODIFIED));
            // 3 January 2024 is a Wednesday with no public holiday, so it is not a holiday until a
            // row for it is stored.
            Assert.False(CalendarManager.isHoliday("SOUTH_KOREA", new DateTime(2024, 1, 3)));

            // HOLIDAY_DT is stored as yyyyMMdd text under the numeric value of the country enum.
            new clsHITM_CALENDAR_TB { COUNTRY_TYP = (int)clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.KOREA, HOLIDAY_DT = "20240103" }.Insert();
            Assert.True(CalendarManager.isHoliday("SOUTH_KOREA", new DateTime(2024, 1, 3)));
            // The table is cleared again so that later tests in the collection do not see the
            // added holiday.
            clsHITM_CALENDAR_TB.TableClear();
        }

        [Fact]
        public void Opening_the_connection_directly_applies_the_schema()
        {
            using (DbCommand cmd = DataBaseConnection.SqlConnection_.CreateCommand())
            {
                cmd.CommandText = "DROP TABLE SET_SYSTEM_VARIABLE";
                cmd.ExecuteNonQuery();
            }
            // Closing and reopening must recreate the dropped table, which comes back empty, so
            // Select returns zero rows instead of failing.
            DataBaseConnection.SqlConnection_.Close();
            DataBaseConnection.SqlConnection_.Open();

            Assert.Equal(0, new clsSET_SYSTEM_VARIABLE_TB().Select().Rows.Count);
        }

        [Fact]
        public void Every_table_class_reads_its_table_with_every_column()
        {
            Type[] classes = typeof(DataBaseConnection).Assembly.GetTypes()
                .Where(t => t.Name.StartsWith("cls") && t.Name.EndsWith("_TB") && !t.IsAbstract).ToArray();
            // This guards against the name filter finding few or no classes, which would let the
            // loop pass trivially.
            Assert.True(classes.Length >= 45);
            foreach (Type t in classes)
            {
                object tb = Activator.CreateInstance(t);
                DataTable dt = (DataTable)t.GetMethod("Select", Type.EmptyTypes).Invoke(tb, null);
                // Column properties are the writable ones whose names are all upper case, such as
                // TENOR or RATE.
                int columns = t.GetProperties().Count(p => p.Name.ToUpperInvariant() == p.Name && p.CanWrite);
                Assert.Equal(columns, dt.Columns.Count);
            }
        }
    }
}
