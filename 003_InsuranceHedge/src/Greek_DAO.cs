/*
 * Supplies Greek values from fixed data: each select call builds a new list of three Greeks, Delta
 * 0.1, Gamma 0.2 and Vega 0.3, in that order.
 */
using System;
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class Greek_DAO
    {
        public Greek_DAO()
        {

        }

        public List<Greek> select()
        {
            List<Greek> greeks = new List<Greek>();
            Greek greek_1 = new Greek(Greek.Type.Delta, 0.1);
            Greek greek_2 = new Greek(Greek.Type.Gamma, 0.2);
            Greek greek_3 = new Greek(Greek.Type.Vega, 0.3);

            greeks.Add(greek_1);
            greeks.Add(greek_2);
            greeks.Add(greek_3);

            return greeks;

        }

    }
}
