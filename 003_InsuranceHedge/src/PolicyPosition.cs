/*
 * Represents a holding of one insurance product with a quantity and three profit-and-loss figures.
 * greekPositions scales the product's Greeks by the quantity. merge folds another position into
 * this one, as PoliciesInforce.greeks does to build a total.
 */
using System;
using System.Collections.Generic;


namespace InsuranceHedge
{
    public class PolicyPosition
    {
        public PolicyPosition()
        {
        }

        public DateTime ReferenceDateTime_
        {
            get;
            set;

        }

        public double Quantity_
        {
            get;
            set;
        }

        public Insurance_product Insurance_product_
        {
            get;
            set;
        }

        public ProfitLoss DailyPL_
        {
            get;
            set;
        }

        public ProfitLoss WeeklyPL_
        {
            get;
            set;
        }

        public ProfitLoss TotalPL_
        {
            get;
            set;
        }

        public GreekPositions greekPositions()
        {
            GreekPositions greekPositions = new GreekPositions();
            // Throws when no product is set. Each amount is quantity times Greek value, so
            // quantity 10 and Delta 0.1 give 1.0, which is merged into the result with
            // GreekPositions.merge.
            List<Greek> greeks = Insurance_product_.greek();
            GreekPosition greekPosition;
            foreach (Greek g in greeks)
            {
                greekPosition = new GreekPosition();
                greekPosition.Greek_ = g;
                greekPosition.GreekPositionAmount_ = this.Quantity_ * g.Value_;
                greekPositions.merge(greekPosition);
            }
            return greekPositions;
        }

        /// <summary>
        /// Adds the other position's quantity and its daily, weekly and total P&amp;L into this one;
        /// a position without a product takes the other's.
        /// </summary>
        public void merge(PolicyPosition policyPosition)
        {
            // ?? keeps this position's product once set, so a sum built from an empty position
            // takes the first product it meets.
            Insurance_product_ = Insurance_product_ ?? policyPosition.Insurance_product_;
            Quantity_ += policyPosition.Quantity_;
            DailyPL_ = mergePL(DailyPL_, policyPosition.DailyPL_);
            WeeklyPL_ = mergePL(WeeklyPL_, policyPosition.WeeklyPL_);
            TotalPL_ = mergePL(TotalPL_, policyPosition.TotalPL_);
        }

        private static ProfitLoss mergePL(ProfitLoss mine, ProfitLoss other)
        {
            // A missing side counts as zero: null plus a P&L with Trade 5 gives a new P&L with
            // Trade 5. Both null gives an all-zero P&L instead of null.
            if (mine == null) mine = new ProfitLoss();
            if (other != null) mine.merge(other);
            return mine;
        }
    }
}
