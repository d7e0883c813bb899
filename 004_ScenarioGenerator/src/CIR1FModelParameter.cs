/*
 * Holds the inputs of the model stored under parameter\cir1f, where every reference date in a file
 * carries its own full set of r0, alpha, longterm and sigma. load_parameter_from_file turns each
 * key of the file's data object into one CIR1FModelParameterData row of ParameterDataList_.
 * load_json builds one such row from a single JSON object and makes it SelectedParameterData_
 * without adding it to the list. view builds the matching editor and hands it this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace ScenarioGenerator
{
    public class CIR1FModelParameter : ModelParameter
    {
        /// <summary>
        /// One row per reference date: the date and the four numbers read for it.
        /// </summary>
        public class CIR1FModelParameterData
        {
            public CIR1FModelParameterData()
            {

            }

            public DateTime RefDate_ { get; set; }

            public double R0_ { get; set; }

            public double Alpha_ { get; set; }

            public double LongTerm_ { get; set; }

            public double Sigma_ { get; set; }
        }


        public CIR1FModelParameterData SelectedParameterData_ { get; set; }

        public ObservableCollection<CIR1FModelParameterData> ParameterDataList_ { get; set; }

        public CIR1FModelParameter()
        {
            this.ModelType_ = ProcessModel.ModelType.CIR1F;
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\cir1f");
            ParameterDataList_ = new ObservableCollection<CIR1FModelParameterData>();
        }


        public override void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;

            string content;
            using (StreamReader reader = new StreamReader(file.FullName))
            {
                content = reader.ReadToEnd();
            }
            var parameter = JObject.Parse(content);

            Name_ = (string)parameter["name"];
            var data = (JObject)parameter["data"];
            // Cleared first so reloading replaces all rows; each row is built from its own nested
            // object, so a key that is not a date or a row missing one of the four fields throws
            // after the earlier rows were already added.
            ParameterDataList_.Clear();
            foreach(var item in data)
            {
                ParameterDataList_.Add(new CIR1FModelParameterData
                {
                    RefDate_ = Convert.ToDateTime(item.Key),
                    R0_ = (double)item.Value["r0"],
                    Alpha_ = (double)item.Value["alpha"],
                    LongTerm_ = (double)item.Value["longterm"],
                    Sigma_ = (double)item.Value["sigma"]
                });
            }
        }


        override public Control view()
        {
            CIR1FModelParameterView view = new CIR1FModelParameterView();
            view.read_parameter(this);
            return view;
        }

        override public void load_json(JObject json)
        {

            // RefDate_ is the clock time of this call, not a date from a file, and the row is not
            // put into ParameterDataList_, so the selection can differ from every listed row.
            CIR1FModelParameter.CIR1FModelParameterData parameter_data = new CIR1FModelParameter.CIR1FModelParameterData
            {
                RefDate_ = DateTime.Now,
                R0_ = (double)json["r0"],
                Alpha_ = (double)json["alpha"],
                LongTerm_ = (double)json["longterm"],
                Sigma_ = (double)json["sigma"]
            };


            this.SelectedParameterData_ = parameter_data;
        }
    }
}
