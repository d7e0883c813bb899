/*
 * Declares a calculation item subtype that adds no members of its own.
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class EqOptionCalculation : AdditionalCalculationItem
    {
    }
}
