/*
 * Defines a view model created from the list of existing variable names.
 */
namespace ScenarioGenerator
{
    using System.Collections.Generic;

    public class VariableAddViewModel
    {
        public VariableAddViewModel(List<string> existNames)
        {

        }
    }
}
