/*
 * Holds a policy's sex and age as integers, plus a settable GreekPositions. The setters store a
 * value only when it differs, which has no further effect.
 */
namespace InsuranceHedge
{
    public class PolicyData
    {
        int sex_;
        int age_;
        public PolicyData()
        {
        }
        public int Sex_
        {
            get
            {
                return sex_;
            }
            set
            {
                if (sex_ != value)
                {
                    sex_ = value;
                }
            }

        }
        public int Age_
        {
            get
            {
                return age_;
            }
            set
            {
                if (age_ != value)
                {
                    age_ = value;
                }
            }
        }

        public GreekPositions Greeks_
        {
            get;
            set;
        }
    }
}
