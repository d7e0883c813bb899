/*
 * Declares a class with an empty constructor and no state.
 */
namespace InsuranceHedge.Book
{
    public class MarkToSimulation
    {
        public MarkToSimulation()
        {
        }
    }
}
