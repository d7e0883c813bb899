/*
 * Static helpers turn text fields into bools, day counters, compounding modes, dates and enum
 * values. The bool, day-counter and compounding conversions upper-case their input first, so
 * matching ignores case, and unknown text falls back to a default instead of throwing.
 */
using System;

namespace ScenarioGenerator
{
    public class ConvertUtil
    {
        public static bool ToBool(string str)
        {
            string str2 = str.ToUpper();

            // Only these four spellings count as true; "using" becomes "USING" and gives true,
            // while "yes" or "1" gives false.
            if ( str2=="T" || str2=="TRUE" || str2 == "USE" || str2 == "USING" )
            {
                return true;
            }

            return false;
        }

        public static DayCounterEnum ToDayCounter(string str)
        {
            string str2 = str.ToUpper();

            if ( str2=="ACT365F") {
                return DayCounterEnum.Act365Fix;
             }

            // Any text other than "ACT365F", including an empty string, maps to Act365.
            return DayCounterEnum.Act365;
        }

        public static Compounding ToCompounding(string str)
        {
            string dc2 = str.ToUpper();

            if (dc2 == "COMPOUNDED")
            {
                return Compounding.Compounded;
             }
            if (dc2 == "SIMPLE")
            {
                return Compounding.Simple;
            }
            if (dc2 == "CONTINUOUS")
            {
                return Compounding.Continuous;
            }
            if (dc2 == "SIMPLETHENCOMPOUNDED")
            {
                return Compounding.SimpleThenCompounded;
            }

            // Unknown text gets the same result as an explicit "COMPOUNDED".
            return Compounding.Compounded;
        }

        public static DateTime ToDateTime(string str, string format = "yyyyMMdd")
        {
            System.Globalization.DateTimeFormatInfo fmt = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            // ParseExact needs the whole string to match the format, so eight digits with no
            // separators parse, while separators or extra characters throw FormatException.
            return DateTime.ParseExact(str, format, fmt);
        }

        public static EnumType ToEnum<EnumType>(string str) where EnumType : struct
        {
			EnumType val;
			// The TryParse result is ignored: on failure val stays default(EnumType), the enum's
			// zero value.
			Enum.TryParse(str, true, out val);

            return val;
        }
    }
}
