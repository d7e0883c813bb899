using QLNet;

namespace ScenarioGenerator
{
    public static class PeriodExtension
    {
        /// <summary>
        /// The period as a year fraction: days over 365, weeks times 7 over 365, months over 12,
        /// years as they are. "3M" gives 0.25, "1Y" gives 1.
        /// </summary>
        public static double ToTimeFrac(this Period period)
        {
            switch (period.units())
            {
                case TimeUnit.Days:
                    return period.length() / 365.0;
                case TimeUnit.Weeks:
                    return period.length() * 7.0 / 365.0;
                case TimeUnit.Months:
                    return period.length() / 12.0;
                default:
                    return period.length();
            }
        }
    }
}
