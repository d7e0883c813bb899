/*
 * Reads fixing indexes from a JSON file into FixingIndexList_, replacing earlier contents; the
 * default path is used when no file is given. view hands this manager to a new
 * FixingIndexManagerView.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows.Controls;

namespace InstrumentMx
{
    public class FixingIndexManager : IView
    {
        public List<FixingIndex> FixingIndexList_ { get; set; }
        public FixingIndex SelectedFixingIndex_ { get; set; }

        public FixingIndexManager()
        {
            FixingIndexList_ = new List<FixingIndex>();
        }

        public void load_fixingindexes(System.IO.FileInfo fi = null)
        {
            FixingIndexList_.Clear();
            JObject jo;
            if (fi == null)
            {
                 jo =  JObject.Parse(System.IO.File.ReadAllText(SystemVariables.FixingIndexJsonFilePath()));
            }
            else
            {
                jo = JObject.Parse(System.IO.File.ReadAllText(fi.FullName));
            }

            FixingIndex indexjo;

            // Each top-level property is one index; its key is ignored, and a value that is not a
            // JSON object makes the cast throw.
            foreach (KeyValuePair<string,JToken> jpair in jo)
            {
                indexjo = FixingIndex.GetFromJObject((JObject)jpair.Value);
                FixingIndexList_.Add(indexjo);
            }
        }

        public Control view()
        {
            FixingIndexManagerView view = new FixingIndexManagerView();
            view.read_fixings(this);
            return view;
        }
    }
}
