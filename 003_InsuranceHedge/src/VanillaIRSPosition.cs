/*
 * Vanilla IRS position that rolls to a next date as a new instance of its own type.
 */
using System;

namespace InsuranceHedge
{
    public class VanillaIRSPosition : Position
    {

        /// <summary>
        /// Empty, so a merged trade leaves this position unchanged, unlike SwapPosition.
        /// </summary>
        public override void cumulatePosition(Position tradePosition)
        {

        }

        public override Position nextDateClone(DateTime nextDate)
        {
            Position newpos = new VanillaIRSPosition();
            nextDatepositionBaseCopy(newpos, nextDate);
            return newpos;
        }
        
        public override void calculatePL_impl()
        {
            
        }
    }
}
