using System.Collections.Generic;

namespace ScenarioGenerator
{
    /// <summary>
    /// Produces replacement data from a list of label and value pairs.
    /// </summary>
    public interface IModifyTsData
    {
        object get_new_data();

        KeyValuePair<string, double> make_new_data(List<KeyValuePair<string, double>> data);
    }
}
