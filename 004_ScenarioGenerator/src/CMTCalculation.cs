/*
 * A calculation item that stores maturity and coupon tenor as strings; its constructor calls
 * template_load, which fills them with 3M and 6M.
 */
using System.Windows.Controls;


namespace ScenarioGenerator
{
    public class CMTCalculation : AdditionalCalculationItem
    {
        public CMTCalculation(string id) {
            template_load(id);
        }
        public string CouponTenor_ { get; set; }
        public string Maturity_ { get; set; }


        public override void template_load(string id)
        {
            Maturity_ = "3M";
            CouponTenor_ = "6M";
        }
    }
}
