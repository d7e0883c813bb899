/*
 * Builds the FX category, whose process list holds a single GK model that is created and loaded
 * with its templates when the category is constructed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;

using InsuranceHedge;
using InstrumentMx;
using Newtonsoft.Json;
using OxyPlot;

using ScenarioGenerator;

namespace ScenarioGenerator
{
    public class FxCategory : ProcessModelCategory
    {
        public FxCategory()
        {
            this.CategoryName_ = "FX";
            // Created before initialize, which appends to it.
            this.AssociatedProcesses_ = new List<ProcessModel>();

            this.initialize();
        }

        public override void initialize()
        {
            ProcessModel gkProcess = new GKViewModel();
            gkProcess.load_templates();
            this.AssociatedProcesses_.Add(gkProcess);
        }
    }
}
