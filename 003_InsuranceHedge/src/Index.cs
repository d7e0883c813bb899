/*
 * Holds a single settable double value behind an empty constructor.
 */
using System;

namespace InsuranceHedge
{
    public class Index
    {
        public Index()
        {
        }
        public double Value_
        {
            get;set;
        }
    }
}
