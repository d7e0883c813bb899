/*
 * Carries the settings for one generation run: the set name, the chosen scenario names, an order
 * and a thread count, with order and thread count both defaulting to 1.
 */
using Newtonsoft.Json;
using System;

namespace ScenarioGenerator
{
    public class GenInfomation : ICloneable
    {
        public GenInfomation()
        {
            GenOrder_ = 1;
            ThreadNum_ = 1;
        }
        public string SetName_ { get; set; }
        public System.Collections.Generic.List<string> SelectedScenNames_ { get; set; }
        public int GenOrder_ { get; set; }
        public int ThreadNum_ { get; set; }

        public bool IsValidTest_ { get; set; }

        public object Clone()
        {
            // The name list is shared rather than duplicated, so changing it through the clone
            // also changes the original.
            return new GenInfomation { SetName_ = this.SetName_, SelectedScenNames_ = this.SelectedScenNames_,
                GenOrder_ = this.GenOrder_, ThreadNum_ = this.ThreadNum_, IsValidTest_ = this.IsValidTest_ };
        }
    }
}
