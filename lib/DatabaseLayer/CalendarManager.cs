using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using QLNet;

namespace DatabaseLayer
{
    /// <summary>
    /// Korean business-day calendar: QLNet's South Korea (KRX) calendar, plus the holidays stored in
    /// HITM_CALENDAR for the country (read when the connection is open).
    /// </summary>
    public class CalendarManager
    {
        static readonly QLNet.Calendar krx_ = new SouthKorea(SouthKorea.Market.KRX);

        // yyyyMMdd holidays from HITM_CALENDAR
        readonly HashSet<string> holidays_ = new HashSet<string>();

        public DateTime ReferenceDate_ { get; set; }

        public CalendarManager(DateTime referenceDate)
            : this(referenceDate, clsHITM_CALENDAR_TB.COUNTRY_TYP_Type.KOREA)
        {
        }

        public CalendarManager(DateTime referenceDate, clsHITM_CALENDAR_TB.COUNTRY_TYP_Type country)
        {
            ReferenceDate_ = referenceDate;
            if (DataBaseConnection.SqlConnection_.State == ConnectionState.Open)
            {
                clsHITM_CALENDAR_TB tb = new clsHITM_CALENDAR_TB();
                tb.COUNTRY_TYP = (int)country;
                foreach (DataRow row in tb.Select().Rows)
                    holidays_.Add(clsHITM_CALENDAR_TB.Create(row).HOLIDAY_DT);
            }
        }

        bool is_business_day(DateTime d)
        {
            return krx_.isBusinessDay(new Date(d)) && !holidays_.Contains(d.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
        }

        DateTime following(DateTime d)
        {
            while (!is_business_day(d))
                d = d.AddDays(1);
            return d;
        }

        DateTime preceding(DateTime d)
        {
            while (!is_business_day(d))
                d = d.AddDays(-1);
            return d;
        }

        /// <summary>The date itself if it is a business day, else the next business day.</summary>
        public DateTime adjust(DateTime date)
        {
            return following(date.Date);
        }

        /// <summary>
        /// refDate moved by a tenor such as "1D", "3M" or "1Y" (days count business days), then adjusted
        /// by the convention.
        /// </summary>
        public DateTime adjust(DateTime refDate, string tenor, BusinessDayConv conv)
        {
            Period p = new Period(tenor);
            DateTime d = refDate.Date;
            if (p.units() == TimeUnit.Days)
            {
                for (int i = 0; i < p.length(); i++)
                    d = following(d.AddDays(1));
                return d;
            }
            d = new Date(d) + p;
            DateTime next = following(d);
            if (conv == BusinessDayConv.MODIFIED && next.Month != d.Month)
                return preceding(d);
            return next;
        }

        /// <summary>The last business day before the date.</summary>
        public DateTime preBusinessDay(DateTime date)
        {
            return preceding(date.Date.AddDays(-1));
        }

        /// <summary>True when the date is not a business day in the country ("SOUTH_KOREA").</summary>
        public static bool isHoliday(string country, DateTime date)
        {
            clsHITM_CALENDAR_TB.COUNTRY_TYP_Type c =
                (clsHITM_CALENDAR_TB.COUNTRY_TYP_Type)Enum.Parse(typeof(clsHITM_CALENDAR_TB.COUNTRY_TYP_Type), country);
            return !new CalendarManager(date, c).is_business_day(date.Date);
        }

        /// <summary>The nth given weekday of the month, e.g. the 2nd Thursday.</summary>
        public static DateTime monthlyOptionMaturiry(int year, int month, DayOfWeek dayOfWeek, int nth)
        {
            return Date.nthWeekday(nth, dayOfWeek, month, year);
        }
    }
}
