/*
 * Fallback TradeInfo for trades of no recognised type. Cumulating does nothing, and
 * build_instrument attaches an Unknown_fi_instrument. build_position copies master type, date,
 * instrument ID and quantity from DAO_ into a new position row, so DAO_ must be set before it is
 * called.
 */
namespace InsuranceHedge
{
    public class UnknownType_TradeInfo : TradeInfo
    {
        public override void cumulateTradeInfo(TradeInfo tradeInfo)
        {
        }

        public override void build_instrument()
        {
            Financial_instrument_ = new Unknown_fi_instrument();
        }

        /// <summary>
        /// An unknown trade books no cash.
        /// </summary>
        public override void cash_instock_insert(string book_cd, string cash_mast_id)
        {
        }

        /// <summary>
        /// The position carries only the trade's identity and quantity.
        /// </summary>
        public override Position build_position()
        {
            UnknownTypePosition position = new UnknownTypePosition();
            position.DAO_ = new DatabaseLayer.clsHITM_FP_POSITION_TB();
            // The position ID comes from IDGenerator using the trade's instrument ID and trade
            // date.
            position.DAO_.POSITION_ID = IDGenerator.getNewPositionID(this.DAO_.INSTRUMENT_ID, this.DAO_.TRADE_DT);
            position.DAO_.FP_MASTER_TYP = DAO_.FP_MASTER_TYP;
            position.DAO_.POSITION_DT = DAO_.TRADE_DT;
            position.DAO_.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            position.DAO_.INSTRUMENT_QNT = DAO_.TRADE_QNT;
            return position;
        }
    }
}
