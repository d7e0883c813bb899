/*
 * Holds a process shock section of a scenario. editor_build turns the parsed KeyMap_ into
 * per-process shock references, and build_contents writes them back as a [PROCESSSHOCK] block with
 * a NAME line and one SHOCK_REF line per entry. view hands the object to ProcessShockView for
 * editing, and setShock passes a shock setting to every process model of the assigned
 * ProcessesSection_.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class ProcessShock : Shock
    {
        protected List<ProcessModel> associatedProcesses_;

        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<UsingShock> UsingShockList_ { get; set; }
        public ProcessesSection ProcessesSection_ { get; set; }
        
        public List<ProcessModel> AssociatedProcesses_ 
        {
            get { return this.associatedProcesses_; }
            set {
                if (this.associatedProcesses_ != value)
                {
                    this.associatedProcesses_ = value;
                    this.RaisePropertyChanged("AssociatedProcesses_");
                }
            }
        }
        
        /// <summary>
        /// Derived from the reference count; the setter discards its value and only raises a change
        /// notification, so bindings re-read the count.
        /// </summary>
        public int ShockNum_ 
        { 
            get
            { 
                return UsingShockList_.Count; 
            } 
            set
            {
                this.RaisePropertyChanged("ShockNum_");
            }
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder SB = new StringBuilder();

            SB.AppendLine("[PROCESSSHOCK]");
            SB.AppendLine("NAME=" + this.Name_ + ";");
            
            foreach (UsingShock us in UsingShockList_)
            {
                // For ProcessName_ "P1" and UsedShockNameList_ "A", this writes SHOCK_REF:P1=A;
                // which editor_build reads back as key SHOCK_REF:P1.
                SB.AppendLine("SHOCK_REF:" + us.ProcessName_ + "=" + us.build_contents(buildError) + ";");
            }

            return SB.ToString();
        }

        public ProcessShock()
        {
            SectionName_ = "ProcessShock";
            UsingShockList_ = new ObservableCollection<UsingShock>();
            this.Visibility_ = false;
        }

        public override Control view()
        {
            ProcessShockView view_ = new ProcessShockView();

            view_.read_shock(this);

            return view_;
        }

        public override void editor_build()
        {
            this.Name_ = KeyMap_["NAME"].Value_;
            
            // Cleared first so a rebuild replaces the references instead of appending duplicates.
            UsingShockList_.Clear();
            // Takes any key containing SHOCK_REF anywhere, not only keys that start with it.
            IEnumerable<string> mc = KeyMap_.Keys.Where(key => key.Contains("SHOCK_REF"));

            foreach (string key in mc)
            {
                // SHOCK_REF:P1 splits into two tokens with P1 as the process name; a key with no
                // colon or several colons throws below.
                string[] tokens = key.Split(':');
                if (tokens.Length != 2)
                {
                    throw new Exception("shock_ref_data error : ref key name - " + key);
                }

                UsingShockList_.Add(new UsingShock() { ProcessName_ = tokens[1], UsedShockNameList_ = KeyMap_[key].Value_ });
            }
        }

        /// <summary>
        /// ProcessesSection_ must be assigned beforehand; the constructor leaves it unset.
        /// </summary>
        public void setShock(ShockSetting shockSetting) 
        {
            foreach(var processModel in ProcessesSection_.get_processModel()) 
            {
                processModel.setShock(shockSetting);
            }
        }

        /// <summary>
        /// One process's reference: the process name and the raw text that follows the equals sign,
        /// which build_contents returns unchanged.
        /// </summary>
        public class UsingShock
        {
            public string ProcessName_ { get; set; }
            public string UsedShockNameList_ { get; set; }

            public string build_contents(BuildError buildError)
            {
                string contents = UsedShockNameList_;
                return contents;
            }

            public UsingShock()
            {
            }
        }
    }
}
