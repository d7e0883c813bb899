/*
 * Position for an unrecognised type. Merging and rolling to a next date throw
 * NotSupportedException, and the P&L step does nothing.
 */
using System;

namespace InsuranceHedge
{
    public class UnknownTypePosition : Position
    {
        public override void cumulatePosition(Position tradePosition)
        {
            throw new NotSupportedException();
        }

        public override Position nextDateClone(DateTime nextDate)
        {
            throw new NotSupportedException();
        }

        public override void calculatePL_impl()
        {

        }
    }
}
