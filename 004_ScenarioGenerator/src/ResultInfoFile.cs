/*
 * Holds one generation result described by a pipe-delimited text record, loads the binary scenario
 * paths that record points to, and derives per-time-step statistics for plotting while also
 * serving the raw paths to a FastWpfGrid. The constructor parses the record; read_file must then
 * fill DataList_ and recreate the statistic lists before analysis appends to them, and the async
 * wrappers run each step on the thread pool. The progress and maximum properties raise
 * PropertyChanged so a bound view can show loading and analysis progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FastWpfGrid;
using OxyPlot;
using StatDescriptive;

namespace ScenarioGenerator
{
    public class ResultInfoFile : FastWpfGrid.FastGridModelBase, INotifyPropertyChanged
    {
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Progress bars start at zero against a default maximum of 100; read_file replaces both
        /// maxima with the real scenario and time-step counts.
        /// </summary>
        public ResultInfoFile(String str)
        {
            load_from_str(str);
            this.dataProgress_ = 0;
            this.analysisProgress_ = 0;
            this.dataMaxium_ = 100;
            this.analysisMaxium_ = 100;
        }

        #region properties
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

        protected double dataProgress_;
        protected double analysisProgress_;
        protected double dataMaxium_;
        protected double analysisMaxium_;

        public double DataProgress_
        {
            get
            {
                return this.dataProgress_;
            }
            set
            {
                if (this.dataProgress_ != value)
                {
                    this.dataProgress_ = value;
                    RaisePropertyChanged("DataProgress_");
                }
            }
        }

        public double AnalysisProgress_
        {
            get
            {
                return this.analysisProgress_;
            }
            set
            {
                if (this.analysisProgress_ != value)
                {
                    this.analysisProgress_ = value;
                    RaisePropertyChanged("AnalysisProgress_");
                }
            }
        }

        public double DataMaxium_
        {
            get
            {
                return this.dataMaxium_;
            }
            set
            {
                if (this.dataMaxium_ != value)
                {
                    this.dataMaxium_ = value;
                    RaisePropertyChanged("DataMaxium_");
                }
            }
        }

        public double AnalysisMaxium_
        {
            get
            {
                return this.analysisMaxium_;
            }
            set
            {
                if (this.analysisMaxium_ != value)
                {
                    this.analysisMaxium_ = value;
                    RaisePropertyChanged("AnalysisMaxium_");
                }
            }
        }

        public List<Data> DataList_ { get; set; }
        public List<DataPoint> Average_ { get; set; }
        public List<DataPoint> Percentile25_ { get; set; }
        public List<DataPoint> Percentile75_ { get; set; }
        public List<DataPoint> Max_ { get; set; }
        public List<DataPoint> Min_ { get; set; }
        #endregion
        /// <summary>
        /// Fields are taken by position from a '|'-split string, from index 0 as REF_DT_ through
        /// index 22 as FILEPATH_. A record with fewer than 23 fields throws
        /// IndexOutOfRangeException, and any fields beyond the 23rd are ignored. All values stay
        /// strings; SCENARIO_NUM_ and T_COUNT_ are converted only when the file is read.
        /// </summary>
        public void load_from_str(String str)
        {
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

        /// <summary>
        /// Both wrappers run the synchronous method on the thread pool, so the progress setters
        /// raise PropertyChanged from a background thread.
        /// </summary>
        public async Task async_read_file()
        {
            await Task.Run(() => read_file());
        }
        public async Task async_analysis()
        {
            await Task.Run(() => analysis());
        }
        /// <summary>
        /// The file is read as consecutive records, one per scenario, each holding T_COUNT_ doubles
        /// in BitConverter's machine byte order. For example, T_COUNT_ 240 gives a 1,920-byte
        /// record, so with SCENARIO_NUM_ 1000 the loop reads 1,920,000 bytes.
        /// </summary>
        public void read_file()
        {
            FileStream fc = new FileStream(FILEPATH_, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader br = new BinaryReader(fc);

            // Every list is recreated here, which is what lets analysis append to fresh lists on
            // each reload.
            DataList_ = null;
            DataList_ = new List<Data>();
            Average_ = new List<DataPoint>();
            Percentile25_ = new List<DataPoint>();
            Percentile75_ = new List<DataPoint>();
            Max_ = new List<DataPoint>();
            Min_ = new List<DataPoint>();

            int record_len = Convert.ToInt32(T_COUNT_) * sizeof(double);
            int Scenario_num = Convert.ToInt32(SCENARIO_NUM_);

            // DataMaxium_ keeps the full scenario count even when DEBUGPRINT limits reading to the
            // first record.
            DataMaxium_ = Scenario_num;
            if (CALC_TYPE_ == "DEBUGPRINT")
            {
                Scenario_num = 1;
            }

            byte[] buf = new byte[record_len];

            int t_count = Convert.ToInt32(T_COUNT_);

            AnalysisMaxium_ = t_count;
            // Capacity is preset because analysis adds exactly one point per time step to each
            // list it fills.
            Max_.Capacity = t_count;
            Min_.Capacity = t_count;
            Percentile25_.Capacity = t_count;
            Percentile75_.Capacity = t_count;
            Average_.Capacity = t_count;
            for (int scenario = 0; scenario < Scenario_num; scenario++)
            {
                buf = br.ReadBytes(record_len);
                DataList_.Add(new Data(t_count));
                for (int time = 0; time < t_count; time++)
                {
                    double value = BitConverter.ToDouble(buf, time * sizeof(double));
                    DataList_[scenario].Values_[time] = value;
                    DataProgress_ = Convert.ToDouble(scenario + 1);
                }
            }
            br.Close();
        }

        /// <summary>
        /// For each time step, the value from every scenario is gathered into one array and
        /// summarised by Descriptive into max, min, first and third quartile and mean, each stored
        /// as a point whose x is the time index. It expects read_file to have loaded SCENARIO_NUM_
        /// entries into DataList_; calling it twice without reloading appends a second set of
        /// points.
        /// </summary>
        public void analysis()
        {
            int Scenario_num = Convert.ToInt32(SCENARIO_NUM_);
            int t_count = Convert.ToInt32(T_COUNT_);

            if (CALC_TYPE_ != "DEBUGPRINT")
            {
                for (int t = 0; t < t_count; t++)
                {
                    double[] Arr_tmp = new double[Scenario_num];

                    for (int sc = 0; sc < Scenario_num; sc++)
                    {
                        Arr_tmp[sc] = DataList_[sc].Values_[t];
                    }

                    Descriptive m_cDescriptive = new Descriptive(Arr_tmp);
                    m_cDescriptive.Analyze();

                    Max_.Add(new DataPoint(t, m_cDescriptive.Result.Max));
                    Min_.Add(new DataPoint(t, m_cDescriptive.Result.Min));
                    Percentile25_.Add(new DataPoint(t, m_cDescriptive.Result.FirstQuartile));
                    Percentile75_.Add(new DataPoint(t, m_cDescriptive.Result.ThirdQuartile));
                    Average_.Add(new DataPoint(t, m_cDescriptive.Result.Mean));
                    AnalysisProgress_ = Convert.ToDouble(t);
                }
            }
            else
            {
                // With DEBUGPRINT only one scenario is loaded, so Average_ holds that single path
                // unchanged and the other statistic lists stay empty.
                for (int t = 0; t < t_count; t++)
                {
                    Average_.Add(new DataPoint(t, DataList_[0].Values_[t]));
                }
            }
        }

        #region backup
        /// <summary>
        /// One scenario path, indexed by time step.
        /// </summary>
        public class Data
        {
            public Data(int t_Count)
            {
                Values_ = new Double[t_Count];
            }
            public Double[] Values_ { get; set; }
        }
        #endregion
        #region DataGrid_properties
        /// <summary>
        /// Rows are scenarios and columns are time steps; ColumnCount reads the first scenario's
        /// length, so DataList_ must hold at least one entry once the grid queries it.
        /// </summary>
        public override int ColumnCount
        {
            get
            {
                return DataList_[0].Values_.Length;
            }
        }

        public override int RowCount
        {
            get
            {
                return DataList_.Count;
            }
        }

        public override string GetCellText(int row, int column)
        {
            // Values are shown with three decimals, for example 1.23456 as 1.235, with the current
            // culture deciding the separator.
            return DataList_[row].Values_[column].ToString("F3");
        }

        public override string GetColumnHeaderText(int column)
        {
            // Headers are the zero-based time index.
            return column.ToString();
        }

        /// <summary>
        /// Selection in the grid is capped at 100 rows and 100 columns.
        /// </summary>
        public override int? SelectedRowCountLimit => 100;
        public override int? SelectedColumnCountLimit => 100;

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
