using System;
using System.Collections.Generic;

namespace ScenarioGenerator
{
    /// <summary>
    /// Name checks for items that must be unique in their list (scenarios, variables, shocks).
    /// </summary>
    public static class NameDuplicationCheck
    {
        /// <summary>
        /// The comparison is exact (case-sensitive); callers that compare upper-cased names pass
        /// upper-cased lists.
        /// </summary>
        public static bool NameContain(List<string> names, string name)
        {
            return names.Contains(name);
        }

        /// <summary>
        /// Returns the name itself when it is free, otherwise the first free "name(1)", "name(2)",
        /// ... (ProcessModelAddViewModel.checkName uses it too).
        /// </summary>
        public static string NewName(List<string> names, string name)
        {
            int index = 1;
            string newName = name;

            while (names.Contains(newName))
            {
                newName = name + "(" + index + ")";
                index++;
            }

            return newName;
        }
    }

    public class NameDuplicationException : Exception
    {
        public NameDuplicationException(string name) : base(name + " already exists")
        {
            Name_ = name;
        }

        public string Name_ { get; set; }
    }

    public class ItemExistException : Exception
    {
        public ItemExistException(string itemName) : base(itemName + " already exists")
        {
            ItemName_ = itemName;
        }

        public string ItemName_ { get; set; }
    }
}
