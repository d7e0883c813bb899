/*
 * Holds DAO objects for the grid result tables and a list of QLNet interpolations. value and delta
 * each take a list of underlying levels and return a double.
 */
using DatabaseLayer;
using QLNet;
using System.Collections.Generic;
using System.Linq;

namespace InsuranceHedge
{
    public class TradingGreekCalculator
    {
        public clsHITM_INSR_GRID_RESULT_TB ValueDAO_;
        public clsHITM_INSR_GRID_CROSS_RESULT_TB CrossDAO_;
        public List<Interpolation> Interpolation_;

        public TradingGreekCalculator()
        {

        }

        public void loadResultGrid(List<string> instrument_id)
        {
            // ValueDAO_ is not assigned in this class, so a caller must set it before this call.
            this.ValueDAO_.Select();
        }

        public double value(List<double> underList)
        {
            double output = 0;

            return output;
        }

        public double delta(List<double> underList)
        {
            double output = 0;

            return output;
        }


    }
}
