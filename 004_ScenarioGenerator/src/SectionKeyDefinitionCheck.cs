using System.Collections.Generic;
using System.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Checks that a parsed section carries the keys its kind requires and reports the missing ones
    /// to the output pane; the section is kept either way, and reading it fails later where a key is
    /// needed.
    /// </summary>
    public class SectionKeyDefinitionCheck
    {
        private static readonly Dictionary<string, string[]> RequiredKeys_ = new Dictionary<string, string[]>()
        {
            { "PROCESS", new[] { "NAME", "MODEL_TYPE" } },
            { "CALCULATION", new[] { "NAME", "CALC_TYPE" } },
            { "VARIABLE", new[] { "NAME", "VAR_TYPE" } },
            { "SHOCK", new[] { "NAME" } },
            { "CURRENCY", new[] { "NAME", "CURRENCY_CALCTYPE" } },
            { "CALIBRATIONTOOL", new[] { "NAME", "CALIBRATION_TOOL_TYPE" } },
        };

        /// <summary>
        /// The keys of the section's kind that the section lacks.
        /// </summary>
        public List<string> missing_keys(Section section)
        {
            string[] required;
            if (section.SectionName_ == null || RequiredKeys_.TryGetValue(section.SectionName_.ToUpper(), out required) == false)
                return new List<string>();
            return required.Where(k => section.KeyMap_.ContainsKey(k) == false).ToList();
        }

        public void check_section(Section section)
        {
            List<string> missing = missing_keys(section);
            if (missing.Count > 0)
            {
                MainWindow.OutputViewModel_.addWarning("[" + section.SectionName_ + "] " + section.Name_ + " : key is missing - " + string.Join(", ", missing));
            }
        }
    }
}
