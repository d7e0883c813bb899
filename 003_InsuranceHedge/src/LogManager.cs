/*
 * Exposes a settable list of log strings and an addLog method that takes one string.
 */
using System.Collections.Generic;

namespace InsuranceHedge
{
    public class LogManager
    {
        public List<string> logs_
        {
            get;set;
        }

        public LogManager()
        {

        }

        public void addLog(string log)
        {

        }
    }
}
