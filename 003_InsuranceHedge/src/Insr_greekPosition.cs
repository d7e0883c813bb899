/*
 * A public class with only a parameterless constructor.
 */
using DatabaseLayer;

namespace InsuranceHedge
{
    public class Insr_greekPosition
    {
        public Insr_greekPosition()
        {

        }
    }
}
