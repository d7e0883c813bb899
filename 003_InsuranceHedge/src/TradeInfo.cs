/*
 * Defines the abstract base for a trade record backed by a trade-info database row.
 * CreateTradeInfo picks a concrete subclass from the row's master type code and attaches the row
 * as DAO_. Subclasses supply merging, instrument building, cash insertion and position building.
 * The base provides helpers to merge another trade's row fields and to load the instrument's
 * master row. Quantity changes raise PropertyChanged through a handler list that is updated
 * without locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace InsuranceHedge
{
    public abstract class TradeInfo : INotifyPropertyChanged
    {
        public enum TradeType
        {
            KRX = 100,
            Clearing = 200,
            OTC = 300,
            Dynamic_Hedge = 400,
            BTB_Hedge = 500,
            Issue = 600,
        };

        /// <summary>
        /// Backing delegate list for PropertyChanged. The event accessors replace it only by
        /// compare-exchange, and RaisePropertyChangedEvent reads it once.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler_;

        public TradeType TradeType_ { get; set; }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler p;
                PropertyChangedEventHandler d = this.propertyChangedHandler_;
                // Combine with a snapshot, then swap it in only if the field still holds that
                // snapshot. If another thread changed the field in between, d differs from p, and
                // the loop retries with the newer list, so concurrent subscriptions are not lost.
                do
                {
                    p = d;
                    PropertyChangedEventHandler p1 = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                    d = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler_, p1, p);
                }
                while ((object)d != (object)p);
            }
            remove
            {
                PropertyChangedEventHandler p;
                PropertyChangedEventHandler d = this.propertyChangedHandler_;
                // Same retry scheme as add. Delegate.Remove of a handler that is not in the list
                // returns the list unchanged, so the swap still succeeds and ends the loop.
                do
                {
                    p = d;
                    PropertyChangedEventHandler p1 = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                    d = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler_, p1, p);
                }
                while ((object)d != (object)p);
            }
        }

        public string TradeID_ { get; set; }

        protected int quantity_;

        public int Quantity_
        {
            set{
                this.quantity_ = value;
                // The event fires after the store, so handlers that read Quantity_ see the new
                // value. It fires even when the value is unchanged.
                RaisePropertyChangedEvent("Quantity_");
            }
            get
            {
                return quantity_;
            }
        }
        public Financial_instrument Financial_instrument_ {get; set;}
       
        public DatabaseLayer.clsLORVIVIO_TRADEINFO_TB DAO_ { get; set; }
        public CurrencyCash TradeFee_;

        public abstract void cumulateTradeInfo(TradeInfo tradeInfo);
        public abstract void build_instrument();

        protected void baseDAOInfoset()
        {
            
        }

        /// <summary>
        /// Trade unit is summed; every other listed field takes the incoming trade's value (the
        /// rule of the exchange-traded trade records).
        /// </summary>
        protected void cumulateTradeDAO(TradeInfo tradeInfo)
        {
            // Both rows must be non-null. For example, existing TRADE_UNIT 5 plus incoming 3 gives
            // 8, while TRADE_QNT is simply overwritten.
            this.DAO_.TRADE_UNIT += tradeInfo.DAO_.TRADE_UNIT;
            this.DAO_.TRADE_INDEX = tradeInfo.DAO_.TRADE_INDEX;
            this.DAO_.TRADE_INDEXUNIT = tradeInfo.DAO_.TRADE_INDEXUNIT;
            this.DAO_.TRADE_QNT = tradeInfo.DAO_.TRADE_QNT;
            this.DAO_.ACCOUNT_AMT = tradeInfo.DAO_.ACCOUNT_AMT;
            this.DAO_.TRADE_FEE = tradeInfo.DAO_.TRADE_FEE;
            this.DAO_.TRADE_PL = tradeInfo.DAO_.TRADE_PL;
            this.DAO_.COUNTER_ID = tradeInfo.DAO_.COUNTER_ID;
        }

        /// <summary>
        /// The booked instrument of this trade, built from its master row.
        /// </summary>
        protected Financial_instrument load_instrument()
        {
            var master = new DatabaseLayer.clsMAST_FP_INSTRUMENT_TB();
            master.INSTRUMENT_ID = DAO_.INSTRUMENT_ID;
            // A zero result from SelectOwn is treated as no master row, and the method throws with
            // the instrument ID instead of building from an empty master.
            if (master.SelectOwn() == 0) throw new Exception("fp master information does not exist : " + DAO_.INSTRUMENT_ID);
            return Financial_instrument.CreateInstrument(master);
        }

        protected void RaisePropertyChangedEvent(string propertyName)
        {
            // Copying to a local means a concurrent remove between the null check and the call
            // cannot leave a null to invoke.
            PropertyChangedEventHandler handler = this.propertyChangedHandler_;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public static TradeInfo CreateTradeInfo(DatabaseLayer.clsLORVIVIO_TRADEINFO_TB tb)
        {
            int FP_MASTER_TYP = tb.FP_MASTER_TYP;
            // Falls back to UnknownType_TradeInfo when no code matches, so the factory never
            // returns null. For example, 420 and 430 both yield Kospi200OptionTradeInfo.
            var ret = new UnknownType_TradeInfo() as TradeInfo;
            if (FP_MASTER_TYP == 410) 
            { 
                ret = new Kospi200FuturesTradeInfo(); 
            }
            else if ((FP_MASTER_TYP == 420) || (FP_MASTER_TYP == 430))
            {
                ret = new Kospi200OptionTradeInfo();
            }
            else if (FP_MASTER_TYP == 2800)
            {
                ret = new VanillaIRSTradeInfo();
            }
            else if (FP_MASTER_TYP == 2801)
            {
                ret = new Vanilla_SwapTradeInfo();
            }
            else if (FP_MASTER_TYP == 800)
            {
                ret = new Ftp_DepositLoanTradeInfo();
            }
            // The row is attached only after construction, so subclass constructors cannot read
            // DAO_.
            ret.DAO_ = tb;
            return ret;
        }

        public abstract void cash_instock_insert(string book_cd, string cash_mast_id);
        
        public abstract Position build_position();
        
        
        public TradeInfo()
        {
            // Every trade starts with a zero KRW fee rather than a null TradeFee_.
            this.TradeFee_ = new CurrencyCash("KRW") { Amount_ = 0 };
        }
    }
}
