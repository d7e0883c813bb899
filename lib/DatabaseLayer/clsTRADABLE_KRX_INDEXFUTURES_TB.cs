/*
 * Maps rows of table TRADABLE_KRX_INDEXFUTURES; Insert lists the six columns in declaration order
 * and pairs each one with its own parameter.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table TRADABLE_KRX_INDEXFUTURES.</summary>
    public class clsTRADABLE_KRX_INDEXFUTURES_TB : clsTB_Base<clsTRADABLE_KRX_INDEXFUTURES_TB>
    {
        public string INST_KRX_CD { get { return Get<string>(); } set { Set(value); } }
        public string INST_NM { get { return Get<string>(); } set { Set(value); } }
        public double INDEX_MULTIPLIER { get { return Get<double>(); } set { Set(value); } }
        public string UNDERLYING_CD { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// Dates are kept as text, and the base class's dt8 helper gives the yyyyMMdd form used for
        /// them.
        /// </summary>
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
    }
}
