/*
 * Holds trade, evaluation and total amounts. merge adds another instance field by field, so Trade
 * 1 plus Trade 2 gives 3.
 */
namespace InsuranceHedge
{
    public class ProfitLoss
    {
        public double Trade_;
        public double Eval_;
        public double Total_;
        public ProfitLoss()
        {

        }
        public void merge(ProfitLoss profitLoss)
        {
            Trade_ += profitLoss.Trade_;
            Eval_ += profitLoss.Eval_;
            Total_ += profitLoss.Total_;
        }
    }
}
