/*
 * Holds a settable INSR_PolicyDataManager, and its pricing method has an empty body.
 */
namespace InsuranceHedge
{
    public class InsurancePricingScheduleManager
    {
        public InsurancePricingScheduleManager()
        {
        }
        public INSR_PolicyDataManager PolicyDataManager_
        {
            get;
            set;
        }

        public void pricing()
        {
        }
    }
}
