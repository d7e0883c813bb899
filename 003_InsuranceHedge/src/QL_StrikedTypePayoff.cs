using QLNet;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    public partial class QL_StrikedTypePayoff : IWriteStrDb, IView
    {
        /// <summary>
        /// A payoff defined by a single strike level.
        /// </summary>
        public QL_StrikedTypePayoff(double strike)
        {
        }

        public void write_str_db(StringBuilder sb)
        {
        }

        /// <summary>
        /// The payoff has no view of its own; callers that show the view must handle null.
        /// </summary>
        public Control view()
        {
            return null;
        }
    }
}
