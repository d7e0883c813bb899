using System.Collections.Generic;

namespace InsuranceHedge
{
    public class GreekPositions
    {
        public GreekPositions()
        {
            GreekPositionList_ = new List<GreekPosition>();
        }

        public List<GreekPosition> GreekPositionList_
        {
            get;set;
        }

        /// <summary>
        /// The incoming amount is added to the entry of the same greek and under code; if there is
        /// none, the position is appended.
        /// </summary>
        public void merge(GreekPosition greekPosition)
        {
            foreach(GreekPosition list_greekPosition in GreekPositionList_)
            {
                list_greekPosition.merge(greekPosition);
            }
            if (!GreekPositionList_.Exists(x => x.Greek_.mapID() == greekPosition.Greek_.mapID()))
                GreekPositionList_.Add(greekPosition);
        }
    }
}
