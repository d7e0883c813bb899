/*
 * Named multipliers for amounts, such as CurrencyUnit.Eok, which is 100000000 and serves as the
 * default swap notional.
 */
namespace InstrumentMx
{
    public class UserVariables
    {
        public class CurrencyUnit
        {
            public static double Thousand = 1000;
            public static double Million = 1000000;
            public static double Billion = 1000000000;
            public static double Man = 10000;
            public static double Eok = 100000000;
        }
    }
}
