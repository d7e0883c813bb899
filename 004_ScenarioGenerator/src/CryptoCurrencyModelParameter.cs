/*
 * Holds the inputs of the model stored under parameter\crypto: per reference date seven numbers
 * read from the keys x0, rfx, sigmax, p0, rfp, sigmap and rho. load_parameter_from_file turns each
 * key of the file's data object into one row of ParameterDataList_. load_json builds a single row
 * from one JSON object and sets it as SelectedParameterData_, leaving the list untouched. view
 * creates the editor and passes this instance to it through setViewModel.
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
    public class CryptoCurrencyModelParameter : ModelParameter
    {
        /// <summary>
        /// One row per reference date; every field is a plain double copied from the JSON key of
        /// the same letters.
        /// </summary>
        public class CryptoCurrencyModelParameterData
        {
            public CryptoCurrencyModelParameterData()
            {

            }

            public DateTime RefDate_ { get; set; }

            public double X0_ { get; set; }


            public double Rf_X_ { get; set; }


            public double Sigma_X_ { get; set; }


            public double P0_ { get; set; }


            public double Rf_P_ { get; set; }


            public double Sigma_P_ { get; set; }


            public double Rho_ { get; set; }

        }


        /// <summary>
        /// Set only by load_json in this class; null until that runs.
        /// </summary>
        public CryptoCurrencyModelParameterData SelectedParameterData_ { get; set; }

        public ObservableCollection<CryptoCurrencyModelParameterData> ParameterDataList_ { get; set; }

        public CryptoCurrencyModelParameter()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\parameter\\crypto");

            ParameterDataList_ = new ObservableCollection<CryptoCurrencyModelParameterData>();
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
            // Cleared first so a second file replaces the rows rather than appending to them.
            ParameterDataList_.Clear();
            foreach (var item in data)
            {
                // Each row reads all seven numbers from its nested object; a missing key throws,
                // leaving the rows added before it in the list.
                ParameterDataList_.Add(new CryptoCurrencyModelParameterData
                {
                    RefDate_ = Convert.ToDateTime(item.Key),
                    X0_ = (double)item.Value["x0"],
                    Rf_X_ = (double)item.Value["rfx"],
                    Sigma_X_ = (double)item.Value["sigmax"],
                    P0_ = (double)item.Value["p0"],
                    Rf_P_ = (double)item.Value["rfp"],
                    Sigma_P_ = (double)item.Value["sigmap"],
                    Rho_ = (double)item.Value["rho"]
                });
            }
        }

        override public Control view()
        {
            CryptoCurrencyParameterView view = new CryptoCurrencyParameterView();
            // This editor receives the instance through setViewModel, where the other parameter
            // views here use read_parameter.
            view.setViewModel(this);
            return view;
        }

        override public void load_json(JObject json)
        {
            // RefDate_ is the current clock time rather than a file key, and this row is not added
            // to ParameterDataList_.
            CryptoCurrencyModelParameter.CryptoCurrencyModelParameterData parameter_data = new CryptoCurrencyModelParameter.CryptoCurrencyModelParameterData
            {
                RefDate_ = DateTime.Now,
                X0_ = (double)json["x0"],
                Rf_X_ = (double)json["rfx"],
                Sigma_X_ = (double)json["sigmax"],
                P0_ = (double)json["p0"],
                Rf_P_ = (double)json["rfp"],
                Sigma_P_ = (double)json["sigmap"],
                Rho_ = (double)json["rho"]
            };


            this.SelectedParameterData_ = parameter_data;
        }

    }
}
