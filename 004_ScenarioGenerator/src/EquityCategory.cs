/*
 * Builds the equity category of process models, filling its list with GBM, constant-GBM and Heston
 * models in that order, each after loading its templates.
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
    public class EquityCategory : ProcessModelCategory
    {
        public EquityCategory()
        {
            this.CategoryName_ = "Equity";
            // The list must exist before initialize runs, because initialize only appends; calling
            // initialize again would add a second copy of each model.
            this.AssociatedProcesses_ = new List<ProcessModel>();

            this.initialize();
        }

        public override void initialize()
        {
            ProcessModel gbmConstProcess = new GBMViewModel();
            gbmConstProcess.load_templates();
            this.AssociatedProcesses_.Add(gbmConstProcess);

            ProcessModel gbmDummyProcess = new GBMConstViewModel();
            gbmDummyProcess.load_templates();
            this.AssociatedProcesses_.Add(gbmDummyProcess);

            ProcessModel hestonProcess = new HestonViewModel();
            hestonProcess.load_templates();
            this.AssociatedProcesses_.Add(hestonProcess);
        }
    }
}
