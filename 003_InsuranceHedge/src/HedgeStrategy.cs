/*
 * Hands out hedge trade times in order from a list, using a counter that both reset methods set
 * back to zero.
 */
using System;
using System.Collections.Generic;

using BatchDLL;
using BatchEXE;
using DatabaseLayer;
using Newtonsoft.Json;

namespace InsuranceHedge
{
    public class HedgeStrategy
    {
        private int count_;
        private int maxCount_;
        List<DateTime> hedgeTradeTimeList_;

        public List<DateTime> HedgeTradeTimeList_
        {
            get { return hedgeTradeTimeList_; }
            set
            {
                // maxCount_ follows the list only when a different list object is assigned. Items
                // added to the current list in place are not counted, and assigning null throws.
                if (hedgeTradeTimeList_ != value)
                {
                    maxCount_ = value.Count;
                    hedgeTradeTimeList_ = value;
                }
            }
        }

        public HedgeStrategy()
        {
            hedgeTradeTimeList_ = new List<DateTime>();
            count_ = 0;
            maxCount_ = hedgeTradeTimeList_.Count; ;
        }

        public void setHedgeTime(DateTime d)
        {
            count_ = 0;
        }

        public void initializeHedgeTime()
        {
            count_ = 0;
        }

        public DateTime hedgeNextTime()
        {
            // The counter moves before indexing, so after a reset the first call returns element
            // 1. With three times, calls return [1], then [2], then the fixed far-future date.
            count_++;
            if (count_ < maxCount_)
            {
                return hedgeTradeTimeList_[count_];
            }
            else
            {
                return new DateTime(2199, 12, 31);
            }
        }
    }
}
