/*
 * Parses one '|'-separated row of a result index into 23 string fields and loads the binary file
 * that row names. The constructor only parses the text. read_file must be called next to fill
 * DataList_ from FILEPATH_, and analysis must come after read_file, because it averages DataList_
 * at each time step into Average_. Counts stay as strings and are converted with Convert.ToInt32
 * each time they are used, so a non-numeric T_COUNT_ or SCENARIO_NUM_ throws only at that point.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace XenCommon
{
    /// <summary>
    /// One row of RESULTINFO.TXT and the binary file it names: SCENARIO_NUM_ records of T_COUNT_
    /// little-endian doubles (one record only when CALC_TYPE_ is DEBUGPRINT).
    /// </summary>
    public class XenResultFile
    {
        public XenResultFile(string str)
        {
            load_from_str(str);
        }

        public string REF_DT_ { get; set; }
        public string RESULT_ID_ { get; set; }
        public string RESULT_NM_ { get; set; }
        public string SCENARIO_ID_ { get; set; }
        public string SHOCK_NAME_ { get; set; }
        public string SHOCK_SEQ_ { get; set; }
        public string REF_INDEX_CD_ { get; set; }
        public string MODEL_TYPE_ { get; set; }
        public string CALCULATION_ { get; set; }
        public string ORIGIN_CURRENCY_ { get; set; }
        public string TARGET_CURRENCY_ { get; set; }
        public string OUTPUT_ { get; set; }
        public string CALC_TYPE_ { get; set; }
        public string SCENARIO_NUM_ { get; set; }
        public string T_COUNT_ { get; set; }
        public string STEP_PER_YEAR_ { get; set; }
        public string GEN_START_TIME_ { get; set; }
        public string GEN_END_TIME_ { get; set; }
        public string GEN_TYPE_ { get; set; }
        public string STATUS_MESSAGE_ { get; set; }
        public string STATUS_ { get; set; }
        public string DESCRIPTION_ { get; set; }
        public string FILEPATH_ { get; set; }

        /// <summary>Values_[scenario][time].</summary>
        public List<double[]> DataList_ { get; set; }
        /// <summary>Mean over the scenarios at each time step.</summary>
        public List<double> Average_ { get; set; }

        public void load_from_str(string str)
        {
            // Split keeps empty fields, so "a||b" gives three entries; a row with fewer than 23
            // fields throws IndexOutOfRangeException at the first missing index, and any extra
            // fields are ignored.
            string[] list = str.Split('|');

            REF_DT_ = list[0];
            RESULT_ID_ = list[1];
            RESULT_NM_ = list[2];
            SCENARIO_ID_ = list[3];
            SHOCK_NAME_ = list[4];
            SHOCK_SEQ_ = list[5];
            REF_INDEX_CD_ = list[6];
            MODEL_TYPE_ = list[7];
            CALCULATION_ = list[8];
            ORIGIN_CURRENCY_ = list[9];
            TARGET_CURRENCY_ = list[10];
            OUTPUT_ = list[11];
            CALC_TYPE_ = list[12];
            SCENARIO_NUM_ = list[13];
            T_COUNT_ = list[14];
            STEP_PER_YEAR_ = list[15];
            GEN_START_TIME_ = list[16];
            GEN_END_TIME_ = list[17];
            GEN_TYPE_ = list[18];
            STATUS_MESSAGE_ = list[19];
            STATUS_ = list[20];
            DESCRIPTION_ = list[21];
            FILEPATH_ = list[22];
        }

        public void read_file()
        {
            int t_count = Convert.ToInt32(T_COUNT_);
            // DEBUGPRINT ignores SCENARIO_NUM_ and reads one record; the comparison is
            // case-sensitive.
            int scenario_num = CALC_TYPE_ == "DEBUGPRINT" ? 1 : Convert.ToInt32(SCENARIO_NUM_);

            DataList_ = new List<double[]>(scenario_num);
            // The file is laid out scenario by scenario: with T_COUNT_ 3 and two scenarios, the
            // first three doubles are scenario 0 at times 0 to 2, and the next three are scenario
            // 1.
            using (BinaryReader br = new BinaryReader(new FileStream(FILEPATH_, FileMode.Open, FileAccess.Read, FileShare.Read)))
            {
                for (int scenario = 0; scenario < scenario_num; scenario++)
                {
                    double[] values = new double[t_count];
                    for (int time = 0; time < t_count; time++)
                    {
                        // ReadDouble reads 8 bytes little-endian; a file shorter than scenario_num
                        // * t_count * 8 bytes throws EndOfStreamException, and any trailing bytes
                        // are left unread.
                        values[time] = br.ReadDouble();
                    }
                    DataList_.Add(values);
                }
            }
        }

        /// <summary>
        /// Needs read_file first. With DEBUGPRINT the one record is the average.
        /// </summary>
        public void analysis()
        {
            int t_count = Convert.ToInt32(T_COUNT_);
            // The time count is taken from T_COUNT_, not from the length of each record.
            Average_ = new List<double>(t_count);
            for (int t = 0; t < t_count; t++)
            {
                double sum = 0.0;
                foreach (double[] values in DataList_)
                {
                    sum += values[t];
                }
                // For scenarios {1, 2} and {3, 6} the averages are 2 and 4; an empty DataList_
                // gives 0/0, which is NaN, and DataList_ is null if read_file has not run.
                Average_.Add(sum / DataList_.Count);
            }
        }
    }
}
