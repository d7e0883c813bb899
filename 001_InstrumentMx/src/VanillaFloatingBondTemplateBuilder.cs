/*
 * Supplies one template, a three-year KRW floating bond resetting every three months and paying on
 * each period end; load_type clears the list before adding it.
 */
namespace InstrumentMx
{
    public class VanillaFloatingBondTemplateBuilder : InstrumentTemplateBulder
    {
        public override void load_type()
        {
            this.InstTemplateList_.Clear();

            VanillaFloatingBond.ThisTemplate t1 = new VanillaFloatingBond.ThisTemplate();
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
