/*
 * Offers a single template, a three-year KRW bond with quarterly coupons paid on the period end;
 * load_type clears the list first, so repeated calls leave just one entry.
 */
namespace InstrumentMx
{
    public class FixedBondTemplateBuilder : InstrumentTemplateBulder
    {
        public override void load_type()
        {
            this.InstTemplateList_.Clear();

            FixedBond.ThisTemplate t1 = new FixedBond.ThisTemplate();
            t1.Name_ = "KRW3Y";
            t1.Currency_ = "KRW";
            t1.Maturity_ = "3Y";
            t1.Calendar_ = "KOR";
            t1.CouponTenor_ = "3M";
            t1.PayoffDays_ = 0;

            InstTemplateList_.Add(t1);
        }
    }
}
