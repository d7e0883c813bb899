/*
 * A view that can also load stored Greek results by date, instrument and calculation type.
 */
using System;
using System.Windows.Controls;
using DatabaseLayer;

namespace InsuranceHedge
{
    public interface IPricingResults : IView
    {
        void load_db_result(System.DateTime calcDate, string instID, clsHITM_FP_GREEKRESULT_TB.CALCULATE_TYP_Type calcType); 
    }
}
