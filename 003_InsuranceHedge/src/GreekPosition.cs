/*
 * Pairs a Greek with a position amount. merge adds the other amount only when both Greeks share
 * kind and underlying code, and both Greek_ values must be non-null.
 */
namespace InsuranceHedge
{
    public class GreekPosition
    {
        public GreekPosition()
        {

        }
        public Greek Greek_
        {
            get;
            set;
        }
        public double GreekPositionAmount_
        {
            get;
            set;
        }

        public void merge(GreekPosition greekPosition)
        {
            if (Greek_.type_ == greekPosition.Greek_.type_ && Greek_.UnderCode_ == greekPosition.Greek_.UnderCode_)
            {
                GreekPositionAmount_ += greekPosition.GreekPositionAmount_;
            }
        }
    }
}
