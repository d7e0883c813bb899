using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Top-level "Processes" section of a scenario (index 4). Its children are the process models
    /// and the correlation section; the correlation matrix holds one row and column per factor of
    /// each process, in process order, and is kept in step when processes are added, removed or
    /// moved.
    /// </summary>
    public class ProcessesSection : Section
    {
        public ProcessesSection()
        {
            SectionName_ = "Processes";
            Name_ = "Processes";
            AddProcessModelCommand_ = new AddProcessModelCommand(this);
            Image_ = Application.Current.TryFindResource("processes_section_icon") as BitmapImage;
            CountVisiblility_ = true;
        }

        public int ProcessNum_
        {
            get { return get_processModel().Count; }
            // The value is ignored; assigning only makes bindings re-read the count.
            set { RaisePropertyChanged("ProcessNum_"); }
        }

        public override string ScenID()
        {
            return ((ScenarioInfo)Parent_).ID_;
        }

        public override string ScenName()
        {
            return ((ScenarioInfo)Parent_).Name_;
        }

        #region Command
        public AddProcessModelCommand AddProcessModelCommand_ { get; set; }

        public RelayCommand _addProcessModelCommand;
        public ICommand AddProcessModelCommand
        {
            get
            {
                if (_addProcessModelCommand == null)
                    _addProcessModelCommand = new RelayCommand(param => this.AddProcessModelCommand_.Execute(param), param => this.AddProcessModelCommand_.CanExecute(param));
                return _addProcessModelCommand;
            }
        }
        #endregion

        public List<ProcessModel> get_processModel()
        {
            return sectionList_.OfType<ProcessModel>().ToList();
        }

        public CorrelationInfo get_correlationInfo()
        {
            return sectionList_.OfType<CorrelationInfo>().FirstOrDefault();
        }

        /// <summary>
        /// Adds the process after the last process, ahead of the correlation section, and gives it
        /// its rows in the correlation matrix. A scenario without a correlation section gets one.
        /// </summary>
        public void add_process(ProcessModel pm)
        {
            CorrelationInfo corr = get_correlationInfo();
            if (corr == null)
            {
                corr = new CorrelationInfo();
                corr.setParent(this);
                SectionList_.Add(corr);
            }

            List<ProcessModel> processes = get_processModel();
            int index = processes.Count == 0 ? 0 : SectionList_.IndexOf(processes.Last()) + 1;
            SectionList_.Insert(index, pm);
            pm.setParent(this);
            corr.addProcessModel(pm);

            ProcessNum_ += 1;
            ChildCount_ = ProcessNum_;
        }

        public void remove_process(ProcessModel pm)
        {
            if (pm == null)
                return;

            CorrelationInfo corr = get_correlationInfo();
            if (corr != null)
                corr.removeProcessModel(pm);

            SectionList_.Remove(pm);
            // With no process left the scenario has no correlation section, as before the first.
            if (get_processModel().Count == 0)
                SectionList_.Remove(corr);
            ProcessNum_ -= 1;
            ChildCount_ = ProcessNum_;
        }

        /// <summary>
        /// Swaps pm with the process before it (Up) or after it (Down); the first process does not
        /// move up and the last does not move down. The correlation blocks of the two processes
        /// swap with them; a block starts at the sum of the factors of the processes before it.
        /// </summary>
        public void change_order(ProcessModel pm, ChangeProcessModelOrderCommand.Type type)
        {
            List<ProcessModel> processes = get_processModel();
            int pos = processes.IndexOf(pm);
            if (pos < 0)
                return;

            int other = type == ChangeProcessModelOrderCommand.Type.Up ? pos - 1 : pos + 1;
            if (other < 0 || other >= processes.Count)
                return;

            ProcessModel neighbour = processes[other];
            int pmMatrixPos = processes.Take(pos).Sum(p => p.Factor_);
            int neighbourMatrixPos = processes.Take(other).Sum(p => p.Factor_);

            CorrelationInfo corr = get_correlationInfo();
            if (corr != null)
            {
                if (type == ChangeProcessModelOrderCommand.Type.Up)
                    corr.swapPositionUp(pmMatrixPos, pm.Factor_, neighbourMatrixPos, neighbour.Factor_);
                else
                    corr.swapPositionDown(pmMatrixPos, pm.Factor_, neighbourMatrixPos, neighbour.Factor_);
            }

            SectionList_.Move(SectionList_.IndexOf(pm), SectionList_.IndexOf(neighbour));
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                builder.AppendLine("#PROCESSINFO");
                foreach (Section section in SectionList_)
                {
                    builder.Append(section.build_contents(buildError));
                }
                builder.AppendLine("#PROCESSINFO_END");
            }
            catch (Exception e)
            {
                throw new BuildContentsException(e) { BuildContents_ = builder.ToString() };
            }
            return builder.ToString();
        }

        public override void editor_build()
        {
            foreach (Section section in SectionList_)
                section.editor_build();
            ChildCount_ = ProcessNum_;
        }

        public override System.Windows.Controls.Control view()
        {
            View_ = new ProcessesSectionView();
            IsViewLoaded_ = true;
            ((ProcessesSectionView)View_).read_processes(this);
            return View_;
        }

        /// <summary>
        /// {"models": {name: {"name", "type"}}, "correlation": {}}, the shape the report builder
        /// reads from INPUTINFO.json.
        /// </summary>
        public override JObject build_json()
        {
            JObject models = new JObject();
            foreach (ProcessModel pm in get_processModel())
            {
                models[pm.Name_] = pm.build_json();
            }

            JObject result = new JObject();
            result["models"] = models;
            result["correlation"] = new JObject();
            return result;
        }
    }
}
