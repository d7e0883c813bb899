/*
 * Keeps instruments as indented JSON text files named after the instrument with a ".mast"
 * extension, one folder per instrument type under the working path. GetPath supplies the folder.
 * The listing, bulk-load and save methods create the folder when it is absent, but the
 * single-instrument read does not. One load_type overload remembers the folder's files so a view
 * can set SelectedFile_ and selected_instrument can parse it. The other overload parses every file
 * straight into a caller's list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace InstrumentMx
{
    public class FileInstrumentLoader : InstrumentLoader, IView
    {
        /// <summary>
        /// Lower-cases the enum name, so FixedBond maps to the folder "instrument\fixedbond" under
        /// the working path; the folder is not created here.
        /// </summary>
        public static System.IO.DirectoryInfo GetPath(InstrumentTypeEum _type)
        {
            string path = SystemVariables.WorkingPath_ + @"\instrument\";
            path += _type.ToString().ToLower();
            return new System.IO.DirectoryInfo(path);
        }

        public FileInstrumentLoader()
        {
            FileList_ = new List<System.IO.FileInfo>();
        }

        public List<System.IO.FileInfo> FileList_ { get; set; }
        public System.IO.FileInfo SelectedFile_ { get; set; }

        //we have file name only. we need to read the file, and read into json file.
        public void load_type(InstrumentTypeEum type)
        {
            FileList_.Clear();
            var path = GetPath(type);
            if (!path.Exists)
            { path.Create(); }
            // Lists every file in the folder, whatever its extension.
            FileList_ = new List<System.IO.FileInfo>(path.GetFiles());
        }

        public void load_type(IList<Instrument> list, InstrumentTypeEum type)
        {
            var path = GetPath(type);
            if (!path.Exists)
            { path.Create(); }

            // Adds to the caller's list without clearing it; a file that is not valid JSON makes
            // JObject.Parse throw, leaving earlier instruments already added.
            foreach (var file in path.EnumerateFiles())
            {
                JObject jo = JObject.Parse(System.IO.File.ReadAllText(file.FullName));
                list.Add(Instrument.GetFromJson(jo));
            }
        }

        public Instrument selected_instrument()
        {
            if (SelectedFile_ != null)
            {
                JObject jo = JObject.Parse(System.IO.File.ReadAllText(SelectedFile_.FullName));
                return InstrumentMx.Instrument.GetFromJson(jo);
            }
            else { return null; }
        }

        // build views.
        public System.Windows.Controls.Control view()
        {
            FileInstrumentLoaderView view = new FileInstrumentLoaderView();
            view.read_loader(this);
            return view;
        }

        public void InstrumentSave(Instrument instrument)
        {
            var path = GetPath(instrument.InstType_);
            // Created here too, so a save before the first listing of its type has a folder.
            if (!path.Exists)
            { path.Create(); }
            string exporto = JsonConvert.SerializeObject(instrument.build_json(), Newtonsoft.Json.Formatting.Indented, SystemSettings.JsonSerializerSettings_);

            // Saving the same Name_ again replaces the earlier file.
            System.IO.File.WriteAllText(path.FullName + "\\" + instrument.Name_ + ".mast", exporto);
        }

        public JObject InstrumentLoadJObject(InstrumentTypeEum instType, string inst_name)
        {
            JObject jo = JObject.Parse(InstrumentLoadStr(instType, inst_name));
            return jo;
        }

        public string InstrumentLoadStr(InstrumentTypeEum instType, string inst_name)
        {
            var path = GetPath(instType);
            string v = System.IO.File.ReadAllText(path.FullName + "\\" + inst_name + ".mast");
            return v;
        }
    }
}
