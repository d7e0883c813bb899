/*
 * Contract for a step that is run against a given reference date.
 */
using System;

namespace InsuranceHedge
{
    interface DataInterface
    {
        void do_interface(DateTime refDate);
    }
}
