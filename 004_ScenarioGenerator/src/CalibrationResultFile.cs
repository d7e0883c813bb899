/*
 * Reads a calibration result JSON file into memory. load_from_jsonfile parses the whole file named
 * by ThisFile_ into JsonData_, then rebuilds IterationResultDataList_ with one IterationResult per
 * entry of the "iteration_results" array. Each IterationResult takes its iteration number and
 * error from its entry. ThisFile_ must be set before loading.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;

namespace ScenarioGenerator
{
    public class CalibrationResultFile
    {
        public String Name_ { get; set; }
        public FileInfo ThisFile_ { get; set; }
        public JObject JsonData_ { get; set; }
        public List<IterationResult> IterationResultDataList_ { get; set; }

        public CalibrationResultFile()
        {
            this.IterationResultDataList_ = new List<IterationResult>();
        }

        public void load_from_jsonfile()
        {
            // The reader is disposed once the file has been read.
            using (System.IO.StreamReader sr = new StreamReader(this.ThisFile_.FullName))
            {
                JsonData_ = JObject.Parse(sr.ReadToEnd());
            }

            // Cleared first so that a repeated load replaces the previous iterations instead of
            // appending to them.
            IterationResultDataList_.Clear();
            foreach (var d in JsonData_["iteration_results"])
            {
                var itr = new IterationResult();
                itr.load_from_json((JObject)d);
                IterationResultDataList_.Add(itr);
            }
        }

        public class IterationResult
        {
            public int IterNum_ { get; set; }
            public double Err_ { get; set; }
            public JObject JsonData_ { get; set; }

            public void load_from_json(JObject json)
            {
                this.JsonData_ = json;
                // The explicit casts throw if "iternum" or "err" is missing or cannot be
                // converted.
                this.IterNum_ = (int)json["iternum"];
                this.Err_ = (double)json["err"];
            }
        }
    }
}
