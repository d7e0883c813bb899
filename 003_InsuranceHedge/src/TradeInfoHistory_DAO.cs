/*
 * Storage hook that TradeInfoHistory.add calls for each added trade.
 */
namespace InsuranceHedge
{
    public class TradeInfoHistory_DAO
    {
        public TradeInfoHistory_DAO() { }
        
        public void insert(TradeInfo hedgeTrade)
        {
        }
    }
}
