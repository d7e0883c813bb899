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
        /// The incoming amount is added to every matching entry. If nothing matches, or the list is
        /// empty, it is dropped and never appended.
        /// </summary>
        public void merge(GreekPosition greekPosition)
        {
            foreach(GreekPosition list_greekPosition in GreekPositionList_)
            {
                list_greekPosition.merge(greekPosition);
            }
        }
    }
}
