namespace InsuranceHedge
{
    /// <summary>
    /// Placeholder trade type with no behaviour beyond TradeInfo.
    /// </summary>
    public class UnknownType_TradeInfo : TradeInfo
    {
    }
}
