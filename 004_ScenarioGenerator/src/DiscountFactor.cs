namespace ScenarioGenerator
{
    /// <summary>
    /// Discount factor calculation: a zero bond of notional 1, so its value is the discount factor
    /// to the maturity tenor. CalculationInfoTag maps DISCOUNT, DISCOUNTFACTOR and
    /// DISCOUNT_FACTOR to this class.
    /// </summary>
    public class DiscountFactor : ZeroBond
    {
        public DiscountFactor()
        {
            SectionName_ = "DiscountFactor";
            CalculationName_ = "Discount Factor";
            Calc_Type_ = CalcType.DiscountFactor;
            ModelCategory_ = ModelCategoryEnum.InterestRate;
            ((ZeroBondArgument)InputArgument_).NOTIONAL = 1;
        }
    }
}
