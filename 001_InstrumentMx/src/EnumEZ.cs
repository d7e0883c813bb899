/*
 * Enumerations shared across the namespace for trade direction, currency, day count, payment
 * frequency, instrument and leg kinds, and swap side.
 */
namespace InstrumentMx
{
    public enum BuySell { Buy, Sell };

    public enum CurrencyEnum { KRW, USD, JPY, EUR, AUD, CNY, CNH, CAD };

    public enum DaycounterEnum { Act365F, ActAct };

    /// <summary>
    /// Unlike the other enums here, which number from zero, these members carry explicit values
    /// that all divide 12.
    /// </summary>
    public enum FrequencyEnum { Annual = 1, Semiannual = 2, FourthMonth = 3, Quarterly = 4, Bimonthly = 6, Monthly = 12 };

    public enum InstrumentTypeEum { VanillaSwap, FixedBond, VanillaFloatingBond, VanillaEqIndexOption }

    public enum LegTypeEnum { Fixed, VanillaFloating }

    public enum SwapSideEnum { Pay, Receive };
}
