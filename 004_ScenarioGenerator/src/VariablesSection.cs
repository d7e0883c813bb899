/*
 * Holds a scenario's variables as child sections and writes them between #VARIABLEINFO and
 * #VARIABLEINFO_END. Before writing, it checks for duplicate variable names and records a
 * NameDuplicated error in the BuildError, but keeps writing. VariableNum_ is always counted from
 * the child list, and add and remove only raise its change notification and copy the count to
 * ChildCount_. The scenario ID and name come from the parent, which must be a ScenarioInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace ScenarioGenerator
{
    public class VariablesSection : Section
    {
        public class VariableSurmmaryInfo
        {
            public string Name_ { get; set; }
            public string Type_ { get; set; }
            public string Value_ { get; set; }
           
        }
        public List<VariableSurmmaryInfo> VariableSummaryInfoList_ { get; set; }

        /// <summary>
        /// Holds the command logic; the RelayCommand below forwards Execute and CanExecute to it.
        /// </summary>
        public AddVariableSummaryCommand AddVariableSummaryCommand_ { get; set; }
        public RelayCommand _addAariableSummaryCommand;        
        /// <summary>
        /// The RelayCommand is created on first access and then reused, and it reads
        /// AddVariableSummaryCommand_ at call time, so replacing that object changes what the
        /// command runs.
        /// </summary>
        public ICommand AddVariableSummaryCommand
        {
            get
            {
                if (_addAariableSummaryCommand == null)
                {
                    _addAariableSummaryCommand = new RelayCommand(
                        param => this.AddVariableSummaryCommand_.Execute(param),
                        param => this.AddVariableSummaryCommand_.CanExecute(param));
                }
                return _addAariableSummaryCommand;
            }
        }

        public override string ScenID()
        {
            return (Parent_ as ScenarioInfo).ID_;
        }

        public override string ScenName()
        {
            return (Parent_ as ScenarioInfo).Name_;
        }

        /// <summary>
        /// The setter ignores the value, so "VariableNum_ += 1" only raises a change notification.
        /// The count itself always comes from get_variables.
        /// </summary>
        public int VariableNum_
        {
            get { return this.get_variables().Count; }
            set { this.RaisePropertyChanged("VariableNum_"); }
        }

        public VariablesSection()
        {
            SectionName_ = "Variables";
            Name_ = "Variables";
            VariableSummaryInfoList_ = new List<VariableSurmmaryInfo>();
            AddVariableSummaryCommand_ = new AddVariableSummaryCommand(this);
            Image_ = Application.Current.TryFindResource("variables_section_icon") as BitmapImage;
            CountVisiblility_ = true;
        }

        /// <summary>
        /// A duplicate-name error is recorded but does not stop the build. Every child section is
        /// written, not only variables. If a child throws, the text built so far is carried in the
        /// BuildContentsException.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            var sb = new StringBuilder();
            try
            {
                var thisError = this.checkError();
                if (thisError != BuildError.Type.None)
                {
                    buildError.Errs_.Add(new BuildError.Error(thisError, thisError.ToString()));
                }
                sb.AppendLine("#VARIABLEINFO");
                foreach (var section in SectionList_)
                {
                    sb.Append(section.build_contents(buildError));
                }
                sb.AppendLine("#VARIABLEINFO_END");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new BuildContentsException(ex) { BuildContents_ = sb.ToString() };
            }
        }

        public override void editor_build()
        {
            foreach (var section in SectionList_)
            {
                section.editor_build();
            }

            // Refreshes the shown child count after the children have read their keys.
            this.ChildCount_ = this.VariableNum_;
        }

        /// <summary>
        /// Compares every pair and stops at the first match. For names A, B, A the check finds i=0
        /// and j=2, writes one message to the output, and returns NameDuplicated.
        /// </summary>
        private BuildError.Type checkError()
        {
            var variables = get_variables();
            for (int i = 0; i < variables.Count; ++i)
            {
                for (int j = i + 1; j < variables.Count; j++)
                {
                    if (variables[i].Name_ == variables[j].Name_)
                    {
                        MainWindow.OutputViewModel_.addOutput(variables[i].Name_ + "'s name is same to " + variables[j].Name_ + "'s name");
                        return BuildError.Type.NameDuplicated;
                    }
                }
            }

            return BuildError.Type.None;
        }

        public override System.Windows.Controls.Control view()
        {
            VariablesSectionView vView = new VariablesSectionView();
            vView.read_variables(this);
            return vView;
        }

        /// <summary>
        /// Inserting at the current count appends the variable at the end. Parent_ is set so the
        /// variable can find this section.
        /// </summary>
        public void add_variable(Variable variable)
        {
            this.SectionList_.Insert(this.sectionList_.Count, variable);
            variable.Parent_ = this;       
            VariableNum_ += 1;
            this.ChildCount_ = this.VariableNum_;
        }

        public void remove_variable(Variable variable)
        {
            this.SectionList_.Remove(variable);
            VariableNum_ -= 1;
            this.ChildCount_ = this.VariableNum_;
        }

        /// <summary>
        /// Returns a new list holding only the Variable children, so callers can change it without
        /// touching sectionList_.
        /// </summary>
        public List<Variable> get_variables()
        {
            var result = from n in sectionList_
                         where n is Variable
                         select (n as Variable);

            return result.ToList();
        }
    }
}
