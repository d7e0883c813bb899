/*
 * An abstract base for exercise types, with no members of its own.
 */
namespace InsuranceHedge
{
    public abstract class QL_Exercise
    {

        protected QL_Exercise()
        {
        }

    }
}
