using System;
using System.Collections.Generic;


namespace InsuranceHedge
{
    /// <summary>
    /// One policy holding: product, quantity and profit and loss figures.
    /// </summary>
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

        /// <summary>
        /// Each amount is Quantity_ times the Greek value, for example 100 × 0.1 gives a Delta of
        /// 10. Needs Insurance_product_ to be set.
        /// </summary>
        public GreekPositions greekPositions()
        {
            GreekPositions greekPositions = new GreekPositions();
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
    }
}
