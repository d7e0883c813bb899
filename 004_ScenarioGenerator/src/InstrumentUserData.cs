/*
 * Base for instrument user data that reads a JSON template from the data directory's template
 * folder and hands JSON to the subclass's load_json. load_json_template stores the template's name
 * and data object; load_instrument then picks one entry of that stored data by id. Any read or
 * parse failure goes to the output view as an exception instead of being thrown.
 */
using System;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.IO;
using Newtonsoft.Json.Linq;


namespace ScenarioGenerator
{
    public abstract class InstrumentUserData:IFileUserData
    {
        public abstract class IUserData
        {
            protected IUserData()
            {
            }
        }
        public void load_instrument(string inst_id)
        {        
            // Needs JsonData_ to be loaded first, for example by load_json_template.
            JObject data = (JObject)JsonData_[inst_id];
            load_json(data);        
        }
        public virtual void load_json_template(string template_name)
        {
            try
            {
                string path = DataDir_.FullName + "\\template" + "\\" + template_name + ".json";

                if (!File.Exists(path)) throw new FileNotFoundException();
                string tmp;
                using (StreamReader r = new StreamReader(path))
                {
                    tmp = r.ReadToEnd();
                }
                JObject json = JObject.Parse(tmp);
                Name_ = (string)json["name"];
                JsonData_ = (JObject)json["data"];

                load_json(JsonData_);
            }
            catch(Exception e)
            {
                MainWindow.OutputViewModel_.addException(e);
            }
            
        }
        public abstract void load_json(JObject json);
    }
}
