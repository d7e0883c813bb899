/*
 * Loads a correlation JSON file whose "data" object maps dates to per-date correlation objects.
 * load_parameter_from_file keeps the file, its name and that data, and lists the dates. load_date
 * then fills the single shared CorrData_ for one date, so it needs a file to have been loaded
 * first. view builds the grid control bound to this object.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class CorrelationMarketData : IFileUserData
    {
         #region Constructor
        public CorrelationMarketData()
        {
            RefDateList_ = new ObservableCollection<System.DateTime>();
            DataDir_ = new DirectoryInfo(SystemVariable.UserDataPath_ + "\\correlation");
            CorrData_ = new CorrelationData();
        }
        #endregion

        #region Properties
        public ObservableCollection<System.DateTime> RefDateList_ { get; set; }
        public CorrelationData CorrData_ { get; set; }
        #endregion


        public void load_date(System.DateTime refdate)
        {
            // The date is looked up by its yyyy-MM-dd text, so it only finds data whose key is
            // written exactly that way.
            JObject json_date = (JObject)JsonData_[refdate.ToString("yyyy-MM-dd")];
            CorrData_.load_from_json(json_date);
        }


        public override void load_parameter_from_file(FileInfo file)
        {
            ThisFile_ = file;
            JObject jsonobj;
            using (StreamReader reader = new StreamReader(file.FullName))
            {
                jsonobj = JObject.Parse(reader.ReadToEnd());
            }

            Name_ = (string)jsonobj["name"];
            JsonData_ = (JObject)jsonobj["data"];
            // The same date collection is cleared and refilled, so a bound date list updates in
            // place when another file is loaded.
            RefDateList_.Clear();
            foreach (var pair in JsonData_)
            {
                // Convert.ToDateTime parses each key using the current culture.
                RefDateList_.Add(Convert.ToDateTime(pair.Key));
            }
        }

        public override Control view()
        {
            CorrelationMarketDataView view = new CorrelationMarketDataView();
            view.read_marketdata(this);
            return view;
        }
    }
}
