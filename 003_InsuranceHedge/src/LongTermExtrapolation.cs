/*
 * A public class with only a parameterless constructor.
 */
namespace InsuranceHedge
{
    public class LongTermExtrapolation
    {
        public LongTermExtrapolation()
        {

        }
    }
}
