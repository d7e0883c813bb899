/*
 * Builds the interest-rate category, filling its list with Hull-White, Vasicek, Black Karasinski,
 * CIR and extended CIR one-factor models in that order, each loaded with its templates.
 */
using System.ComponentModel;
using System.Collections.Generic;


namespace ScenarioGenerator
{
    public class IRCategory : ProcessModelCategory, INotifyPropertyChanged
    {
        public IRCategory()
        {
            this.CategoryName_ = "Interest Rate";
            // Created before initialize, which only appends. One variable is reused for every
            // model, because each instance is added to the list before the next is created.
            this.AssociatedProcesses_ = new List<ProcessModel>();

            this.initialize();
        }
        
        public override void initialize()
        {
            ProcessModel model = new HullWhite1FactorModel();
            model.load_templates();
            this.AssociatedProcesses_.Add(model);

            model = new Vasicek1FModel();
            model.load_templates();
            this.AssociatedProcesses_.Add(model);

            model = new BK1FModel();
            model.load_templates();
            this.AssociatedProcesses_.Add(model);


            model = new CIR1FModel();
            model.load_templates();
            this.AssociatedProcesses_.Add(model);

            model = new CIR1FExtModel();
            model.load_templates();
            this.AssociatedProcesses_.Add(model);
        }
    }
}
