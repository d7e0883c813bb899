/*
 * Base for volatility cube market data stored as dated JSON files; SwaptionVolCubeMarketData only
 * points it at vol\cube\swaption. load_parameter_from_file records the file's name and data object
 * and lists its date keys. load_date then hands the entry for one chosen date to
 * VolCube_.load_from_json. view builds a VolCubeMarketDataView through read_marketdata.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    abstract public class VolCubeMarketData : IFileUserData
    {
        public VolCubeMarketData()
        {
            RefDateList_ = new ObservableCollection<DateTime>();
            VolCube_ = new VolTsCube() { Name_ = "Sigma" };
        }

        public ObservableCollection<DateTime> RefDateList_ { get; set; }

        public VolTsCube VolCube_ { get; set; }

        public void load_date(DateTime refdate)
        {
            // The date is formatted as yyyy-MM-dd to find its key, so only keys written in exactly
            // that form are found. A key with a time part still parses into RefDateList_, but it
            // formats back to a different string, and the indexer then yields null.
            VolCube_.load_from_json((JObject)JsonData_[refdate.ToString("yyyy-MM-dd")]);
        }

        override public void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;
            JObject json;
            using (var sr = new StreamReader(file.FullName))
            {
                json = JObject.Parse(sr.ReadToEnd());
            }
            Name_ = (string)json["name"];
            JsonData_ = (JObject)json["data"];

            RefDateList_.Clear();
            // Date keys are listed in file order; a key Convert.ToDateTime cannot parse throws
            // partway through the loop.
            foreach (var data in JsonData_)
            {
                RefDateList_.Add(Convert.ToDateTime(data.Key));
            }
        }

        override public System.Windows.Controls.Control view()
        {
            var v = new VolCubeMarketDataView();
            v.read_marketdata(this);
            return v;
        }
    }

    public class SwaptionVolCubeMarketData : VolCubeMarketData
    {
        public SwaptionVolCubeMarketData()
        {
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\vol\\cube\\swaption");
        }
    }
}
