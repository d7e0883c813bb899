/*
 * Holds grid points, each with x and y coordinates plus fee, claim and value fields, and two
 * public step fields, x_h_ and y_h_. greekPositions returns a GreekPositions holding two fixed
 * Delta entries with distinct underlying codes. gridValues_ is never created here, so it stays
 * null until a caller assigns a list.
 */
using System;
using System.Collections.Generic;

namespace InsuranceHedge
{
    /// <summary>
    ///  Greek x기초자산 x 기초자산 Grid Position
    /// </summary>
    public class GreekGridPositions
    {
        public List<GridData> gridValues_
        {
            get;set;
        }

        public double x_h_;
        public double y_h_;

        /// <summary>
        /// One grid node: x_value_ and y_value_ give its position, and fee_, claim_ and value_ hold
        /// the figures at that point.
        /// </summary>
        public class GridData
        {
            public double x_value_;
            public double y_value_;
            public double fee_;
            public double claim_;
            public double value_;

            public GridData()
            {

            }
        }


        public GreekGridPositions()
        {

        }

        public void test()
        {

        }

        /// <summary>
        /// Both entries are added straight to the list instead of through merge. Their mapIDs,
        /// testUnderCode_1_Delta and testUnderCode_2_Delta, differ, so a merge would have kept them
        /// apart anyway.
        /// </summary>
        public GreekPositions greekPositions()
        {
            GreekPositions output = new GreekPositions();

            GreekPosition position1 = new GreekPosition();
            position1.Greek_ = new Greek(Greek.Type.Delta, 1.2);
            position1.Greek_.associated_ID_ = "testAssociated_1";
            position1.Greek_.UnderCode_ = "testUnderCode_1";
            position1.GreekPositionAmount_ = 1.2;


            GreekPosition position2 = new GreekPosition();
            position2.Greek_ = new Greek(Greek.Type.Delta, 2.1);
            position2.Greek_.associated_ID_ = "testAssociated_2";
            position2.Greek_.UnderCode_ = "testUnderCode_2";
            position2.GreekPositionAmount_ = 2.1;

            output.GreekPositionList_.Add(position1);
            output.GreekPositionList_.Add(position2);

            return output;
        }
    }
}
