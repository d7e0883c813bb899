using System.Linq;

namespace QLNet
{
    /// <summary>
    /// Event frequency
    /// This class represent the frequency of events, such as dividend events or
    /// coupon events.
    /// No enumeration should be expected to start from 0 or to be continuous.  In addition also note that the time unit has been separated into
    /// Frequency because of the value setting.
    /// </summary>
    public enum Frequency
    {
        /// <summary>
        /// null frequency:
        /// </summary>
        NoFrequency = -1,
        /// <summary>
        /// only once:
        /// </summary>
        Once = 0,
        /// <summary>
        /// once a year:
        /// </summary>
        Annual = 1,
        /// <summary>
        /// twice a year:
        /// </summary>
        Semiannual = 2,
        /// <summary>
        /// every fourth month:
        /// </summary>
        EveryFourthMonth =3,
        /// <summary>
        /// every third month
        /// </summary>
        Quarterly = 4,
        /// <summary>
        /// every second month:
        /// </summary>
        Bimonthly =6,
        /// <summary>
        /// once a month:
        /// </summary>
        Monthly =12,
        /// <summary>
        /// every fourth week:
        /// </summary>
        EveryFourthWeek =13,
        /// <summary>
        /// every second week:
        /// </summary>
        Biweekly =26,
        /// <summary>
        /// once a week:
        /// </summary>
        Weekly = 52,
        /// <summary>
        /// once a day
        /// </summary>
        Daily =365,
        /// <summary>
        /// some other unknown frequency:
        /// </summary>
        OtherFrequency = 999
    };
}
