/*
 * Holds the single exercise date that the barrier option classes pass to their base constructor.
 */
using QLNet;
using System;

namespace InsuranceHedge
{
    public class QL_EuropeanExercise
    {
        private DateTime exerciseDate_;
        public DateTime ExerciseDate_
        {
            get
            {
                return exerciseDate_;
            }
            set
            {
                // Assigning an equal date leaves the field untouched.
                if (exerciseDate_ != value)
                {
                    exerciseDate_ = value;
                }
            }
        }
        
        public QL_EuropeanExercise(DateTime date)
        {
            exerciseDate_ = date;
        }

    }
}
