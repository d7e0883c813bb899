/*
 * Placeholder for a Heston volatility model; the class holds no state or behaviour.
 */
using Microsoft.Office.Interop.Excel;
using System.Windows;
using _Excel = Microsoft.Office.Interop.Excel;

namespace ScenarioGenerator
{
    public class HestonVolModel
    {
        public HestonVolModel()
        {
        }

    }
}
