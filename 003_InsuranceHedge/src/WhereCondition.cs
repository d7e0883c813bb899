/*
 * Declares an empty WhereCondition class with no fields or methods.
 */
namespace InsuranceHedge
{
    public class WhereCondition
    {
          
    }
}
