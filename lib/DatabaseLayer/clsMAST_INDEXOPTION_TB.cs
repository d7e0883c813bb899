/*
 * Maps MAST_INDEXOPTION, which carries the index futures columns plus OPTION_TYP and STRIKE for
 * one option per INSTRUMENT_ID. Its DeleteID takes no argument and deletes by the INSTRUMENT_ID
 * set on this object. Code that deletes futures by passing an id must therefore set the field here
 * instead.
 */
using System;
using System.Data;
using System.Linq;

namespace DatabaseLayer
{
    /// <summary>Table MAST_INDEXOPTION.</summary>
    public class clsMAST_INDEXOPTION_TB : clsTB_Base<clsMAST_INDEXOPTION_TB>
    {
        public string INSTRUMENT_ID { get { return Get<string>(); } set { Set(value); } }
        public int INSTRUMENT_TYP { get { return Get<int>(); } set { Set(value); } }
        public double NOTIONAL { get { return Get<double>(); } set { Set(value); } }
        public int QUANTITY { get { return Get<int>(); } set { Set(value); } }
        public double INDEX_MULTIPLIER { get { return Get<double>(); } set { Set(value); } }
        public string UNDERLYING_INDEX_CD { get { return Get<string>(); } set { Set(value); } }
        public string CURR { get { return Get<string>(); } set { Set(value); } }
        public string EFFECTIVE_DT { get { return Get<string>(); } set { Set(value); } }
        public string MATURITY_DT { get { return Get<string>(); } set { Set(value); } }
        /// <summary>
        /// OPTION_TYP is a bare int, and no enum here names its values.
        /// </summary>
        public int OPTION_TYP { get { return Get<int>(); } set { Set(value); } }
        public double STRIKE { get { return Get<double>(); } set { Set(value); } }

        /// <summary>Deletes the row of INSTRUMENT_ID.</summary>
        public int DeleteID()
        {
            return execute("DELETE FROM " + TableName_ + " WHERE INSTRUMENT_ID = @p0", INSTRUMENT_ID);
        }
    }
}
