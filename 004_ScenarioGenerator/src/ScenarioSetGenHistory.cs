/*
 * Describes one scenario-set generation run: its outcome status, its name, and its start, end and
 * elapsed times.
 */
using System;
using System.Collections.Generic;

namespace ScenarioGenerator
{
    public class ScenarioSetGenHistory
    {
        public enum _Status
        {
            Building_Err,
            Gen_Err,
            Gen_Success
        }
        public ScenarioSetGenHistory() { }
        public _Status Status_ { get; set; }
        public string Name_ { get; set; }        
        public DateTime GenStarTime_ { get; set; }
        public DateTime GenEndTime_ { get; set; }
        public DateTime GenElapsedTime_ { get; set; }        
        /// <summary>
        /// Returns a new, empty list on every call, so callers never share an instance.
        /// </summary>
        public static List<ScenarioSetGenHistory> GetHistory()
        {
            List<ScenarioSetGenHistory> ret = new List<ScenarioSetGenHistory>();

            return ret;
        }
    }
}
