/*
 * Abstract base for readers of binary result data. It holds a BinaryReader, a calculation name, a
 * scenario number, a time-step count and a start/end position range. read_stream is left for
 * subclasses to implement. DataList_ holds Data rows, each with a fixed-length array of values.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ScenarioGenerator
{
    public abstract class IReadResultData
    {
        public class Data
        {
            public Data(int t_Count)
            {
                // Each row has exactly t_Count values, all starting at 0.
                Values_ = new double[t_Count];
            }
            public double[] Values_
            {
                get; set;
            }
        }

        /// <summary>
        /// The base class never creates this list, so it is null until something assigns it.
        /// </summary>
        public List<Data> DataList_
        {
            get;set;
        }

        public String CalculationName_
        {
            get;set;
        }

        public String ScenNum_
        {
            get; set;
        }

        public int T_Count_
        {
            get; set;
        }

        public int StartPos_
        {
            get; set;
        }

        public int EndPos_
        {
            get; set;
        }
        public BinaryReader BinaryReader_
        {
            get;set;
        }
        public abstract void read_stream(int startPos, int endPos);
    }

}
