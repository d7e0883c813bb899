/*
 * Base for model parameter sets. It sets a default view size of 600 by 400. It fills a subclass
 * through its load_json override, either from one date's entry in JsonData_ or from a named
 * template file.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    abstract public partial class ModelParameter : IFileUserData
    {

        public double Width_ { get; set; }
        public double Height_ { get; set; }

        public ModelParameter()
        {
            Width_ = 600.0;
            Height_ = 400.0;
        }

        public void load_date(DateTime refdate)
        {
            // JsonData_ must already be loaded. The date is matched as yyyy-MM-dd, for example
            // 2021-03-05, and a missing date passes null to load_json.
            JObject data_by_date = (JObject)JsonData_[refdate.ToString(@"yyyy-MM-dd")];
            load_json(data_by_date);
        }

        public virtual void load_json_template(String template_name )
        {
            // Any failure, including the missing file below, is reported to the output view and
            // not rethrown. The template's data object goes to load_json whole, not by date.
            try
            {
                String file_path = DataDir_.FullName + @"\template\"+ template_name + ".json";
                if (!File.Exists(file_path))
                {
                    throw new System.IO.FileNotFoundException();
                }

                JObject _jobject;
                using (StreamReader reader = new StreamReader(file_path))
                {
                    _jobject = JObject.Parse(reader.ReadToEnd());
                }

                Name_ = (String)_jobject["name"];
                JsonData_ = (JObject)_jobject["data"];

                load_json(JsonData_);
            }
            catch (Exception e)
            {
                MainWindow.OutputViewModel_.addException(e);
            }
        }

        abstract public void load_json(JObject json);
    }
}
