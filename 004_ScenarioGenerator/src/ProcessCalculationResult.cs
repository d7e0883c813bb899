/*
 * Holds one calculation's scenario results for a process and reads them from a binary ".scn" file
 * whose name is built from the owning scenario's reference date, ID and shock name plus the
 * calculation name. checkResultExist checks that the file exists, splits the scenario range into
 * blocks of 100, and adds one reader per block. It then adds average, maximum and minimum readers
 * over all scenarios, and every reader holds a BinaryReader over the same FileStream. Each nested
 * reader's read_stream seeks to a scenario index and decodes fixed-size records of T_Count_ + 1
 * doubles into DataList_. view hands this object to a ScenarioResultDataView, and
 * test_build_scenario writes a sample file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class ProcessCalculationResult : IView
    {
        /// <summary>
        /// Filled by checkResultExist with the block readers in index order, followed by the Avg,
        /// Max and Min readers; it stays empty until then.
        /// </summary>
        public List<IReadResultData> ProcessCalculationResultData_
        {
            get;
            set;
        }

        public ProcessResult OwnerProcess_
        {
            get;
            set;
        }

        public DateTime GenStartTime_
        {
            get;
            set;
        }

        public DateTime GenEndTime_
        {
            get;
            set;
        }

        public string CalculationName_
        {
            get;
            set;
        }

        /// <summary>
        /// Number of time steps; each record read back is sized as T_Count_ + 1 doubles.
        /// </summary>
        public int T_Count_
        {
            get;
            set;
        }

        /// <summary>
        /// The reader list starts empty; GenStartTime_ and GenEndTime_ are not set here.
        /// </summary>
        public ProcessCalculationResult(ProcessResult owner, string calcName, int t_Count)
        {
            OwnerProcess_ = owner;
            CalculationName_ = calcName;
            T_Count_ = t_Count;
            ProcessCalculationResultData_ = new List<IReadResultData>();
        }

        /// <summary>
        /// Writes 1000 scenarios of T_Count_ doubles each to testScenResult1.dat in the working
        /// directory, replacing any earlier file; scenario i, step j holds (j + 1) * (i + 1), so i
        /// = 2, j = 3 gives 12.
        /// </summary>
        public void test_build_scenario()
        {
            FileStream fs = new FileStream("testScenResult1.dat", System.IO.FileMode.Create,
                System.IO.FileAccess.Write, System.IO.FileShare.None);
            BinaryWriter bw = new BinaryWriter(fs);

            Random rm = new Random();
            int tn = T_Count_;

            int scenNum = 1000;
            for (int i = 0; i < scenNum; i++)
            {
                for (int j = 0; j < tn; j++)
                {
                    bw.Write(Convert.ToDouble(j + 1) * Convert.ToDouble(i + 1));
                }
            }

            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Builds a new ScenarioResultDataView on each call and lets it read this result before
        /// returning it.
        /// </summary>
        public Control view()
        {
            ScenarioResultDataView sr = new ScenarioResultDataView();

            sr.read_scenarioResult(this);
            return sr;
        }

        /// <summary>
        /// Gives
        /// "&lt;yyyyMMdd&gt;_&lt;ScenarioID_&gt;_&lt;ShockName_&gt;_&lt;CalculationName_&gt;.scn";
        /// checkResultExist builds the same name on its own, so a change to the pattern has to be
        /// made in both places.
        /// </summary>
        public string resultFileName()
        {
            StringBuilder sb0 = new StringBuilder();
            sb0.Append(OwnerProcess_.OwnerScenario_.ReferenceDate_.ToString("yyyyMMdd"));
            sb0.Append("_");
            sb0.Append(OwnerProcess_.OwnerScenario_.ScenarioID_);
            sb0.Append("_");
            sb0.Append(OwnerProcess_.OwnerScenario_.ShockName_);
            sb0.Append("_");
            sb0.Append(CalculationName_);
            sb0.Append(".scn");

            return sb0.ToString();
        }

        /// <summary>
        /// Requires OwnerProcess_ and its OwnerScenario_ to be set. The name carries no directory,
        /// so the FileStream opens it relative to the current directory.
        /// </summary>
        public void checkResultExist()
        {
            StringBuilder sb0 = new StringBuilder();
            sb0.Append(OwnerProcess_.OwnerScenario_.ReferenceDate_.ToString("yyyyMMdd"));
            sb0.Append("_");
            sb0.Append(OwnerProcess_.OwnerScenario_.ScenarioID_);
            sb0.Append("_");
            sb0.Append(OwnerProcess_.OwnerScenario_.ShockName_);
            sb0.Append("_");
            sb0.Append(CalculationName_);
            string fname = sb0.ToString() + ".scn";

            ScenarioResultLoader scenLoader = new ScenarioResultLoader();
            if (!scenLoader.exist_file(fname))
            {
                // The missing file is logged to the output view before the exception goes to the
                // caller, and the existing reader list is left as it was.
                Exception ex = new FileNotFoundException();
                MainWindow.OutputViewModel_.addException(ex);
                throw ex;
            }

            // Cleared so that repeated calls replace the readers instead of appending a second
            // set.
            ProcessCalculationResultData_.Clear();

            // This one stream is shared by every reader added below and is not closed in this
            // class; FileShare.Read lets others open the file for reading meanwhile.
            FileStream fs = new FileStream(fname, System.IO.FileMode.Open, System.IO.FileAccess.Read,
                System.IO.FileShare.Read);

            int scenNum = OwnerProcess_.OwnerScenario_.ScenNum_;

            // Blocks of 100 scenarios: for ScenNum_ = 250, 250 / 100 = 2.5 rounds up to 3 blocks.
            double scenSeg = Math.Ceiling(Convert.ToDouble(scenNum) / 100.0);

            int numSeg = Convert.ToInt32(scenSeg);

            for (int i = 0; i < numSeg; i++)
            {
                // The last block ends at scenNum - 1 so a short tail is covered: 250 scenarios
                // give blocks 0-99, 100-199 and 200-249, while exactly 100 give a single block
                // 0-99.
                if (i == (numSeg - 1))
                {
                    ProcessCalculationResultData_.Add(new ProcessCalculationResultData(i * 100, (scenNum - 1), T_Count_)
                    {
                        BinaryReader_ = new BinaryReader(fs)
                    });
                }
                else
                {
                    ProcessCalculationResultData_.Add(new ProcessCalculationResultData(i * 100, (i + 1) * 100 - 1, T_Count_)
                    {
                        BinaryReader_ = new BinaryReader(fs)
                    });
                }
            }

            // The summary readers span the whole range 0 to scenNum - 1 and come after all the
            // blocks.
            ProcessCalculationResultData_.Add(new ProcessCalculationResultData_Avg(0, scenNum - 1, T_Count_)
            {
                BinaryReader_ = new BinaryReader(fs)
            });
            ProcessCalculationResultData_.Add(new ProcessCalculationResultData_Max(0, scenNum - 1, T_Count_)
            {
                BinaryReader_ = new BinaryReader(fs)
            });
            ProcessCalculationResultData_.Add(new ProcessCalculationResultData_Min(0, scenNum - 1, T_Count_)
            {
                BinaryReader_ = new BinaryReader(fs)
            });
        }

        /// <summary>
        /// Reads one record per scenario in a range; the label is the single index when start
        /// equals end, otherwise "start - end".
        /// </summary>
        public class ProcessCalculationResultData : IReadResultData
        {
            public ProcessCalculationResultData(int startPos, int endPos, int t_Count)
            {
                StartPos_ = startPos;
                EndPos_ = endPos;
                T_Count_ = t_Count;

                if (startPos == endPos)
                {
                    ScenNum_ = startPos.ToString();
                }
                else
                {
                    ScenNum_ = startPos.ToString() + " - " + endPos.ToString();
                }

                DataList_ = new List<Data>();
            }

            /// <summary>
            /// Uses the range passed in, not StartPos_ and EndPos_. The seek is needed because all
            /// readers share one FileStream, whose position is wherever the last read left it.
            /// </summary>
            public override void read_stream(int startPos, int endPos)
            {
                DataList_ = null;
                DataList_ = new List<Data>();

                int scenNum = endPos - startPos + 1;
                // With T_Count_ = 120 a record is 121 * 8 = 968 bytes, so startPos 100 seeks to
                // byte 96800.
                int dataLength = (T_Count_ + 1) * sizeof(double);
                BinaryReader_.BaseStream.Seek(startPos * dataLength, System.IO.SeekOrigin.Begin);

                byte[] buf = new byte[dataLength];

                for (int i = 0; i < scenNum; i++)
                {
                    // If the file ends early, ReadBytes returns a shorter array and the
                    // BitConverter call below throws.
                    buf = BinaryReader_.ReadBytes(dataLength);
                    DataList_.Add(new Data(T_Count_ + 1));
                    for (int j = 0; j < T_Count_ + 1; j++)
                    {
                        // Value j of record i becomes Values_[j] of DataList_[i], decoded in the
                        // machine's byte order.
                        DataList_[i].Values_[j] = (BitConverter.ToDouble(buf, j * sizeof(double)));
                    }
                }
            }
        }

        /// <summary>
        /// Reduces a range to a single Data holding, for each index, the mean across all its
        /// scenarios.
        /// </summary>
        public class ProcessCalculationResultData_Avg : IReadResultData
        {
            public ProcessCalculationResultData_Avg(int startPos, int endPos, int t_Count)
            {
                StartPos_ = startPos;
                EndPos_ = endPos;
                T_Count_ = t_Count;

                ScenNum_ = "Avg";

                DataList_ = new List<Data>();
            }

            public override void read_stream(int startPos, int endPos)
            {
                DataList_ = null;
                DataList_ = new List<Data>();

                // The one accumulator; the sums below are added onto whatever Data starts with.
                DataList_.Add(new Data(T_Count_ + 1));

                int scenNum = endPos - startPos + 1;
                int dataLength = (T_Count_ + 1) * sizeof(double);
                BinaryReader_.BaseStream.Seek(startPos * dataLength, System.IO.SeekOrigin.Begin);

                byte[] buf = new byte[dataLength];

                for (int i = 0; i < (endPos - startPos + 1); i++)
                {
                    buf = BinaryReader_.ReadBytes(dataLength);

                    for (int j = 0; j < T_Count_ + 1; j++)
                    {
                        DataList_[0].Values_[j] += (BitConverter.ToDouble(buf, j * sizeof(double)));
                    }
                }

                for (int i = 0; i < T_Count_ + 1; i++)
                {
                    // The sum is divided by the scenario count, so values 1, 2 and 6 at one index
                    // over three scenarios give 9 / 3 = 3.
                    DataList_[0].Values_[i] = DataList_[0].Values_[i] / Convert.ToDouble(scenNum);
                }
            }
        }

        /// <summary>
        /// Keeps, for each index, the largest value across the range in a single Data entry.
        /// </summary>
        public class ProcessCalculationResultData_Max : IReadResultData
        {
            public ProcessCalculationResultData_Max(int startPos, int endPos, int t_Count)
            {
                StartPos_ = startPos;
                EndPos_ = endPos;
                T_Count_ = t_Count;

                ScenNum_ = "Max";

                DataList_ = new List<Data>();
            }

            public override void read_stream(int startPos, int endPos)
            {
                DataList_ = null;
                DataList_ = new List<Data>();
                DataList_.Add(new Data(T_Count_ + 1));

                int scenNum = endPos - startPos + 1;
                int dataLength = (T_Count_ + 1) * sizeof(double);
                BinaryReader_.BaseStream.Seek(startPos * dataLength, System.IO.SeekOrigin.Begin);

                byte[] buf = new byte[dataLength];
                double value = 0.0;

                for (int i = 0; i < scenNum; i++)
                {
                    buf = BinaryReader_.ReadBytes(dataLength);

                    for (int j = 0; j < T_Count_ + 1; j++)
                    {
                        value = (BitConverter.ToDouble(buf, j * sizeof(double)));
                        // On the first record (i == 0) each value is taken as it is, so the
                        // starting contents of Data never enter the comparison.
                        if (i == 0 || value > DataList_[0].Values_[j])
                        {
                            DataList_[0].Values_[j] = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the Max reader but keeps the smallest value for each index.
        /// </summary>
        public class ProcessCalculationResultData_Min : IReadResultData
        {
            public ProcessCalculationResultData_Min(int startPos, int endPos, int t_Count)
            {
                StartPos_ = startPos;
                EndPos_ = endPos;
                T_Count_ = t_Count;

                ScenNum_ = "Min";

                DataList_ = new List<Data>();
            }

            public override void read_stream(int startPos, int endPos)
            {
                DataList_ = null;
                DataList_ = new List<Data>();
                DataList_.Add(new Data(T_Count_ + 1));

                int scenNum = endPos - startPos + 1;
                int dataLength = (T_Count_ + 1) * sizeof(double);
                BinaryReader_.BaseStream.Seek(startPos * dataLength, System.IO.SeekOrigin.Begin);

                byte[] buf = new byte[dataLength];
                double value = 0.0;

                for (int i = 0; i < scenNum; i++)
                {
                    buf = BinaryReader_.ReadBytes(dataLength);

                    for (int j = 0; j < T_Count_ + 1; j++)
                    {

                        value = (BitConverter.ToDouble(buf, j * sizeof(double)));
                        // i == 0 seeds each slot from the first record, as in the Max reader.
                        if (i == 0 || value < DataList_[0].Values_[j])
                        {
                            DataList_[0].Values_[j] = value;
                        }
                    }
                }
            }
        }
    }
}
