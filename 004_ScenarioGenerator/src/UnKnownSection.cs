/*
 * A Section whose constructor only sets its name to "UnKnown".
 */
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class UnKnownSection:Section
    {
        public UnKnownSection()
        {
            SectionName_ = "UnKnown";
        }
    }
}
