/*
 * A ModelParameter that does nothing: both load methods ignore their input, and view returns an
 * UnKnownSectionView without passing this instance to it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    public class NullModelParameter : ModelParameter
    {
        override public void load_json(Newtonsoft.Json.Linq.JObject json)
        {
        }

        override public void load_parameter_from_file(System.IO.FileInfo file)
        {
        }

        override public System.Windows.Controls.Control view()
        {
            var v = new UnKnownSectionView();
            return v;
        }
    }
}
