/*
 * Plain property classes shaped like an input JSON document, with a root that holds environment,
 * variables, exchanges, calculation, shocks, processes and results sections. Only the environment
 * and processes sections declare fields; the other section classes are empty. Processes maps keys
 * to Model entries whose name and type strings later choose and name a report model.
 */
using System;
using System.Collections.Generic;

namespace XenReportBuilder
{
    public class InputDataJson
    {
        public Enviroment enviroment { get; set; }
        public Variables variables { get; set; }
        public Exchanges exchanges { get; set; }
        public Calculation calculation { get; set; }
        public Shocks shocks { get; set; }
        public Processes processes { get; set; }
        public Results results { get; set; }

        public class Enviroment
        {
            public string SetName { get; set; }
            public string ScenName { get; set; }
            public string ResultName { get; set; }
            public DateTime ReferenceDate { get; set; }
            /// <summary>
            /// SimulationNum is held as text, while the seed, skip count and maximum year are
            /// integers.
            /// </summary>
            public string SimulationNum { get; set; }
            public string RNDType { get; set; }
            public string RNDSubType { get; set; }
            public int RNDSeed { get; set; }
            public int RNDSkip { get; set; }
            public Boolean MomentMatch { get; set; }
            public int MaxYear { get; set; }
            public string Frequency { get; set; }
            public string Memo { get; set; }

        }
        public class Variables
        {
        }

        public class Exchanges
        {

        }

        public class Calculation
        {

        }

        public class Shocks 
        {
        }

        public class Model
        {
            public string name { get; set; }
            public string type { get; set; }
        }

        public class Correlation
        {

        }

        public class Processes
        {
            /// <summary>
            /// Each Model's name and type are what ProcessModel.GetModel reads to pick and name a
            /// model class.
            /// </summary>
            public Dictionary<string, Model> models { get; set; }
            public Correlation correlation { get; set; }
        }
        public class Results
        {
        }
    }


}
