using System.Linq;

namespace QLNet
{
    /// <summary>
    /// Month
    /// No enumeration should be expected to start from 0 or to be continuous.
    /// </summary>
    public enum Month
    {
        /// <summary>
        /// Starts at 1, so the numeric value equals the calendar month number, e.g. March = 3.
        /// </summary>
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December,
        /// <summary>
        /// The short names are aliases with equal values. May has no alias, and Enum.GetName may
        /// return either name.
        /// </summary>
        Jan = January,
        Feb = February,
        Mar = March,
        Apr = April,
        Jun = June,
        Jul = July,
        Aug = August,
        Sep = September,
        Oct = October,
        Nov = November,
        Dec = December
    };

}
