/*
 * Declares DayPolicyPositions, which pairs a reference date with a list of policy positions, and
 * an empty InforceData class.
 */
using System;
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class DayPolicyPositions
    {
        public DayPolicyPositions()
        {
        }
        public DateTime ReferenceDate_
        {
            get;
            set;
        }
        public List<PolicyPosition> PolicyPositionList_
        {
            get;
            set;
        }

        public GreekPositions greekPositions()
        {
            // Returns a new, empty GreekPositions on each call; the stored positions are not read.
            GreekPositions greekPositions = new GreekPositions();
            return greekPositions;
        }
     }

    public class InforceData
    {
        public InforceData()
        {
        }
    }
}
