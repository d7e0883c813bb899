/*
 * Holds the positions stored for one reference date. loadPosition refills the list from the
 * position table, nextDateClone builds a copy rolled to another date, and insertALL writes each
 * position's row back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLayer;

namespace InsuranceHedge
{
    public class DayPositions
    {
        public DayPositions()
        {
            PositionList_ = new List<Position>();
        }

        public DateTime ReferenceDate_
        {
            get;
            private set;
        }

        public List<Position> PositionList_
        {
            get;
            set;
        }

        public void loadPosition(DateTime refDate)
        {
            ReferenceDate_ = refDate;
            // Clearing first makes repeated loads replace the list rather than append to it; the
            // date filter is eight-digit year-month-day text.
            PositionList_.Clear();

            clsHITM_FP_POSITION_TB posTB = new clsHITM_FP_POSITION_TB();
            posTB.POSITION_DT = refDate.ToString("yyyyMMdd");
            System.Data.DataTable table = posTB.Select();

            foreach (System.Data.DataRow record in table.Select())
            {
                clsHITM_FP_POSITION_TB tb = clsHITM_FP_POSITION_TB.Create(record);
                PositionList_.Add(Position.CreatePosition(tb));
            }
        }
        public void bookingPosition()
        {
        }

        public void testCheckIn()
        {
        }

        public DayPositions nextDateClone(DateTime nextDate)
        {
            // The clone's ReferenceDate_ stays at its default, since only loadPosition sets it.
            DayPositions clone = new DayPositions();
            foreach (Position position in PositionList_)
            {
                clone.PositionList_.Add(position.nextDateClone(nextDate));
            }
            return clone;
        }

        public void insertALL()
        {
            // Each position is inserted as is; no check is made for rows already present.
            foreach (Position pos in PositionList_)
            {
                pos.DAO_.Insert();
            }
        }
    }
}
