/*
 * Each evaluate(Position) call takes the position's Financial_instrument_ and passes it to the
 * private DLL_Interfacer. The overload for DayPositions walks PositionList_ with a reference date.
 */
using DatabaseLayer;
using Newtonsoft.Json.Linq;
using System;

namespace InsuranceHedge
{
    public class Financial_instrumentPricerManager
    {
        public Financial_instrumentPricerManager()
        {

        }

        public void evaluate(Position position)
        {
            Financial_instrument financial_instrument = position.Financial_instrument_;

            DLL_Interfacer(financial_instrument);
        }

        public void evaluate(DayPositions dayPositions, DateTime refDate)
        {
            foreach (Position position in dayPositions.PositionList_)
            {

            }
        }
        private void DLL_Interfacer(Financial_instrument financial_instrument)
        {
            
        }
    }
}
