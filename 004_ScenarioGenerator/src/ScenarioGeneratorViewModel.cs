/*
 * Backs one scenario set in a WPF editor: it holds an observable list of ScenarioInfo entries,
 * exposes an ICommand for each editing action, and saves, loads and runs generation for the set.
 * Each action is a command object that the constructor builds with this view model; all of them
 * except the parallel generate command are wrapped, on first access, in a RelayCommand that
 * forwards Execute and CanExecute to it. Saving joins every scenario's built contents into one
 * text and writes it to ThisFile_, going through save_as to ask for a path when none is set yet.
 * Loading reads a JSON file whose scen_list entries name scenario files and hands each one to the
 * open-file command. Generation passes a GenInfomation either to the selected scenarios one by one
 * or to all of them in parallel mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Microsoft.Win32;
using InstrumentMx;
using InstrumentMxWpf;
using Newtonsoft.Json.Linq;
using MxWebHelper;

namespace ScenarioGenerator
{
    public class ScenarioGeneratorViewModel : IView, IClassify, INotifyPropertyChanged, IGenerate
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local before the null check, so a subscriber that unsubscribes
        /// between the check and the call cannot cause a NullReferenceException; with no
        /// subscribers nothing happens. Callers pass the property name as a string, so renaming a
        /// property means changing the matching string too.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A single SettingViewModel shared by every instance through this static field, created
        /// before the class is first used.
        /// </summary>
        static public SettingViewModel SettingViewModel_ = new SettingViewModel();

        public NewScenarioSetCommand NewScenarioSetCommand_ { get; set; }
        /// <summary>
        /// Built on the first get and cached in _newScenarioSetCommand. The lambdas read
        /// NewScenarioSetCommand_ each time they run, so replacing that property later changes what
        /// the cached wrapper does, and a null property makes Execute and CanExecute throw. Every
        /// wrapped command below follows the same pattern.
        /// </summary>
        public ICommand NewScenarioSetCommand
        {
            get
            {
                return _newScenarioSetCommand ?? (_newScenarioSetCommand = new RelayCommand(param => this.NewScenarioSetCommand_.Execute(param), param => this.NewScenarioSetCommand_.CanExecute(param)));
            }
        }
        /// <summary>
        /// Cache for the wrapper above; because it is public, setting it to null makes the next get
        /// build a fresh RelayCommand.
        /// </summary>
        public RelayCommand _newScenarioSetCommand;

        public NewScenarioCommand NewScenarioCommand_ { get; set; }
        public ICommand NewScenarioCommand
        {
            get
            {
                return _newScenarioCommand ?? (_newScenarioCommand = new RelayCommand(param => this.NewScenarioCommand_.Execute(param), param => this.NewScenarioCommand_.CanExecute(param)));
            }
        }

        public LoadPanelCommand LoadPanelCommand_ { get; set; }
        public ICommand LoadPanelCommand
        {
            get
            {
                return _loadPanelCommand ?? (_loadPanelCommand = new RelayCommand(param => this.LoadPanelCommand_.Execute(param), param => this.LoadPanelCommand_.CanExecute(param)));
            }
        }

        public DeleteScenarioCommand DeleteScenarioCommand_ { get; set; }
        public ICommand DeleteScenarioCommand
        {
            get
            {
                return _deleteScenarioCommand ?? (_deleteScenarioCommand = new RelayCommand(param => this.DeleteScenarioCommand_.Execute(param), param => this.DeleteScenarioCommand_.CanExecute(param)));
            }
        }

        public OpenScenarioCommand OpenScenarioCommand_ { get; set; }
        public ICommand OpenScenarioCommand
        {
            get
            {
                return _openScenarioCommand ?? (_openScenarioCommand = new RelayCommand(param => this.OpenScenarioCommand_.Execute(param), param => this.OpenScenarioCommand_.CanExecute(param)));
            }
        }

        public OpenFileScenarioCommand OpenFileScenarioCommand_ { get; set; }
        public ICommand OpenFileScenarioCommand
        {
            get
            {
                return _openFileScenarioCommand ?? (_openFileScenarioCommand = new RelayCommand(param => this.OpenFileScenarioCommand_.Execute(param), param => this.OpenFileScenarioCommand_.CanExecute(param)));
            }
        }

        public OpenFileSetCommand OpenFileSetCommand_ { get; set; }
        public ICommand OpenFileSetCommand
        {
            get
            {
                return _openFileSetCommand ?? (_openFileSetCommand = new RelayCommand(param => this.OpenFileSetCommand_.Execute(param), param => this.OpenFileSetCommand_.CanExecute(param)));
            }
        }

        public XenLocalRepositoryCommand XenLocalRepositoryCommand_ { get; set; }
        public ICommand XenLocalRepositoryCommand
        {
            get
            {
                return _xenLocalRepositoryCommand ?? (_xenLocalRepositoryCommand = new RelayCommand(param => this.XenLocalRepositoryCommand_.Execute(param), param => this.XenLocalRepositoryCommand_.CanExecute(param)));
            }
        }

        public XenUploadCommand XenUploadCommand_ { get; set; }
        public ICommand XenUploadCommand
        {
            get
            {
                return _xenUploadCommand_ ?? (_xenUploadCommand_ = new RelayCommand(param => this.XenUploadCommand_.Execute(param), param => this.XenUploadCommand_.CanExecute(param)));
            }
        }

        public SaveScenarioCommand SaveScenarioCommand_ { get; set; }
        public ICommand SaveScenarioCommand
        {
            get
            {
                return _saveScenarioCommand ?? (_saveScenarioCommand = new RelayCommand(param => this.SaveScenarioCommand_.Execute(param), param => this.SaveScenarioCommand_.CanExecute(param)));
            }
        }

        public SaveAllCommand SaveAllCommand_ { get; set; }
        public ICommand SaveAllCommand
        {
            get
            {
                return _saveAllCommand ?? (_saveAllCommand = new RelayCommand(param => this.SaveAllCommand_.Execute(param), param => this.SaveAllCommand_.CanExecute(param)));
            }
        }

        public SaveAsScenarioCommand SaveAsScenarioCommand_ { get; set; }
        public ICommand SaveAsScenarioCommand
        {
            get
            {
                return _saveAsScenarioCommand ?? (_saveAsScenarioCommand = new RelayCommand(param => this.SaveAsScenarioCommand_.Execute(param), param => this.SaveAsScenarioCommand_.CanExecute(param)));
            }
        }

        public SaveSetCommand SaveSetCommand_ { get; set; }
        public ICommand SaveSetCommand
        {
            get
            {
                return _saveSetCommand ?? (_saveSetCommand = new RelayCommand(param => this.SaveSetCommand_.Execute(param), param => this.SaveSetCommand_.CanExecute(param)));
            }
        }

        public SaveAsSetCommand SaveAsSetCommand_ { get; set; }
        public ICommand SaveAsSetCommand
        {
            get
            {
                return _saveAsSetCommand ?? (_saveAsSetCommand = new RelayCommand(param => this.SaveAsSetCommand_.Execute(param), param => this.SaveAsSetCommand_.CanExecute(param)));
            }
        }

        public AddVariableCommand AddVariableCommand_ { get; set; }
        public ICommand AddVariableCommand
        {
            get
            {
                return _addVariableCommand ?? (_addVariableCommand = new RelayCommand(param => this.AddVariableCommand_.Execute(param), param => this.AddVariableCommand_.CanExecute(param)));
            }
        }

        public DeleteVariableCommand DeleteVariableCommand_ { get; set; }
        public ICommand DeleteVariableCommand
        {
            get
            {
                return _deleteVariableCommand ?? (_deleteVariableCommand = new RelayCommand(param => this.DeleteVariableCommand_.Execute(param), param => this.DeleteVariableCommand_.CanExecute(param)));
            }
        }

        public AddCalculationCommand AddCalculationCommand_ { get; set; }
        public ICommand AddCalculationCommand
        {
            get
            {
                return _addCalculationCommand ?? (_addCalculationCommand = new RelayCommand(param => this.AddCalculationCommand_.Execute(param), param => this.AddCalculationCommand_.CanExecute(param)));
            }
        }

        public DeleteCalculationCommand DeleteCalculationCommand_ { get; set; }
        public ICommand DeleteCalculationCommand
        {
            get
            {
                return _deleteCalculationCommand ?? (_deleteCalculationCommand = new RelayCommand(param => this.DeleteCalculationCommand_.Execute(param), param => this.DeleteCalculationCommand_.CanExecute(param)));
            }
        }

        public AddProcessModelCommand2 AddProcessModelCommand2_ { get; set; }
        public ICommand AddProcessModelCommand2
        {
            get
            {
                return _addProcessModelCommand2 ?? (_addProcessModelCommand2 = new RelayCommand(param => this.AddProcessModelCommand2_.Execute(param), param => this.AddProcessModelCommand2_.CanExecute(param)));
            }
        }

        public DeleteProcessModelCommand2 DeleteProcessModelCommand2_ { get; set; }
        public ICommand DeleteProcessModelCommand2
        {
            get
            {
                return _deleteProcessModelCommand2 ?? (_deleteProcessModelCommand2 = new RelayCommand(param => this.DeleteProcessModelCommand2_.Execute(param), param => this.DeleteProcessModelCommand2_.CanExecute(param)));
            }
        }

        /// <summary>
        /// The same ChangeProcessModelOrderCommand class serves both directions; the constructor
        /// gives this instance Type.Up and the down instance Type.Down.
        /// </summary>
        public ChangeProcessModelOrderCommand ChangeProcessModelOrderUpCommand_ { get; set; }
        public ICommand ChangeProcessModelOrderUpCommand
        {
            get
            {
                return _changeProcessModelOrderUpCommand ?? (_changeProcessModelOrderUpCommand = new RelayCommand(param => this.ChangeProcessModelOrderUpCommand_.Execute(param), param => this.ChangeProcessModelOrderUpCommand_.CanExecute(param)));
            }
        }

        public ChangeProcessModelOrderCommand ChangeProcessModelOrderDownCommand_ { get; set; }
        public ICommand ChangeProcessModelOrderDownCommand
        {
            get
            {
                return _changeProcessModelOrderDownCommand ?? (_changeProcessModelOrderDownCommand = new RelayCommand(param => this.ChangeProcessModelOrderDownCommand_.Execute(param), param => this.ChangeProcessModelOrderDownCommand_.CanExecute(param)));
            }
        }

        public AddShockCommand AddShockCommand_ { get; set; }
        public ICommand AddShockCommand
        {
            get
            {
                return _addShockCommand ?? (_addShockCommand = new RelayCommand(param => this.AddShockCommand_.Execute(param), param => this.AddShockCommand_.CanExecute(param)));
            }
        }

        public DeleteShockCommand DeleteShockCommand_ { get; set; }
        public ICommand DeleteShockCommand
        {
            get
            {
                return _deleteShockCommand ?? (_deleteShockCommand = new RelayCommand(param => this.DeleteShockCommand_.Execute(param), param => this.DeleteShockCommand_.CanExecute(param)));
            }
        }

        public GenerateCommand GenerateCommand_ { get; set; }
        public ICommand GenerateCommand
        {
            get
            {
                return _generateCommand ?? (_generateCommand = new RelayCommand(param => this.GenerateCommand_.Execute(param), param => this.GenerateCommand_.CanExecute(param)));
            }
        }

        public GenerateParallelCommand GenerateParallelCommand_ { get; set; }
        /// <summary>
        /// Not wrapped in a RelayCommand: the bound ICommand is the GenerateParallelCommand_ object
        /// itself, so a later reassignment of that property shows up on the next read.
        /// </summary>
        public ICommand GenerateParallelCommand { get { return GenerateParallelCommand_; } }

        public GenerateCancelCommand GenerateCancelCommand_ { get; set; }
        public ICommand GenerateCancelCommand
        {
            get
            {
                return _generateCancelCommand ?? (_generateCancelCommand = new RelayCommand(param => this.GenerateCancelCommand_.Execute(param), param => this.GenerateCancelCommand_.CanExecute(param)));
            }
        }

        /// <summary>
        /// Caches for the wrappers above, each null until its property is first read.
        /// </summary>
        public RelayCommand _newScenarioCommand;
        public RelayCommand _loadPanelCommand;
        public RelayCommand _deleteScenarioCommand;
        public RelayCommand _openScenarioCommand;
        public RelayCommand _openFileScenarioCommand;
        public RelayCommand _openFileSetCommand;
        public RelayCommand _xenLocalRepositoryCommand;
        public RelayCommand _xenUploadCommand_;
        public RelayCommand _saveScenarioCommand;
        public RelayCommand _saveAllCommand;
        public RelayCommand _saveAsScenarioCommand;
        public RelayCommand _saveSetCommand;
        public RelayCommand _saveAsSetCommand;
        public RelayCommand _addVariableCommand;
        public RelayCommand _deleteVariableCommand;
        public RelayCommand _addCalculationCommand;
        public RelayCommand _deleteCalculationCommand;
        public RelayCommand _addProcessModelCommand2;
        public RelayCommand _deleteProcessModelCommand2;
        public RelayCommand _changeProcessModelOrderUpCommand;
        public RelayCommand _changeProcessModelOrderDownCommand;
        public RelayCommand _addShockCommand;
        public RelayCommand _deleteShockCommand;
        public RelayCommand _generateCommand;
        public RelayCommand _generateCancelCommand;

        private string generateTarget_;
        public string GenerateTarget_
        {
            get { return generateTarget_; }
            set
            {
                // Like the other notifying setters here, this one raises PropertyChanged only when
                // the value really changes, so assigning the same string again sends nothing.
                if (generateTarget_ != value)
                {
                    generateTarget_ = value;
                    RaisePropertyChanged("GenerateTarget_");
                }
            }
        }

        private bool loaded_;
        public bool Loaded_
        {
            get { return loaded_; }
            set
            {
                if (loaded_ != value)
                {
                    loaded_ = value;
                    RaisePropertyChanged("Loaded_");
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no notification; the constructor sets it to true, and later
        /// changes do not reach bindings through PropertyChanged.
        /// </summary>
        public bool IsSelected_ { get; set; }

        public ScenarioGeneratorViewModel()
        {
            // Default name; save_as offers it as the suggested file name and then replaces it with
            // the chosen file's name.
            this.ScenarioCollectionName_ = "newScenarioSet";

            // Writes the field directly, so no Loaded_ notification is raised during construction.
            this.loaded_ = false;
            ThisFile_ = null;

            IsSelected_ = true;

            this.scenarioInfoList_ = new ObservableCollection<ScenarioInfo>();

            // The set collection starts with this instance as its only member, so anything bound
            // to ScenarioSet_ sees this view model itself as one item.
            this.scenarioSet_ = new ObservableCollection<ScenarioGeneratorViewModel>();
            this.scenarioSet_.Add(this);

            // Every command object receives this instance. The order of these assignments does not
            // matter to the wrappers, which read the properties only when invoked, but each must
            // be set before the UI executes its command.
            this.NewScenarioCommand_ = new NewScenarioCommand(this);
            this.NewScenarioSetCommand_ = new NewScenarioSetCommand(this);
            this.LoadPanelCommand_ = new LoadPanelCommand(this);
            this.DeleteScenarioCommand_ = new DeleteScenarioCommand(this);
            this.OpenScenarioCommand_ = new OpenScenarioCommand(this);
            this.OpenFileSetCommand_ = new OpenFileSetCommand(this);
            this.OpenFileScenarioCommand_ = new OpenFileScenarioCommand(this);
            this.XenLocalRepositoryCommand_ = new XenLocalRepositoryCommand(this);
            this.XenUploadCommand_ = new XenUploadCommand(this);
            this.SaveScenarioCommand_ = new SaveScenarioCommand(this);
            this.SaveAllCommand_ = new SaveAllCommand(this);
            this.SaveAsScenarioCommand_ = new SaveAsScenarioCommand(this);
            this.SaveSetCommand_ = new SaveSetCommand(this);
            this.SaveAsSetCommand_ = new SaveAsSetCommand(this);
            this.AddVariableCommand_ = new AddVariableCommand(this);
            this.DeleteVariableCommand_ = new DeleteVariableCommand(this);
            this.AddCalculationCommand_ = new AddCalculationCommand(this);
            this.DeleteCalculationCommand_ = new DeleteCalculationCommand(this);
            this.AddProcessModelCommand2_ = new AddProcessModelCommand2(this);
            this.DeleteProcessModelCommand2_ = new DeleteProcessModelCommand2(this);
            this.AddShockCommand_ = new AddShockCommand(this);
            this.DeleteShockCommand_ = new DeleteShockCommand(this);
            this.ChangeProcessModelOrderUpCommand_ = new ChangeProcessModelOrderCommand(this, ChangeProcessModelOrderCommand.Type.Up);
            this.ChangeProcessModelOrderDownCommand_ = new ChangeProcessModelOrderCommand(this, ChangeProcessModelOrderCommand.Type.Down);
            this.GenerateCommand_ = new GenerateCommand(this);
            this.GenerateCancelCommand_ = new GenerateCancelCommand(this);
            this.GenerateParallelCommand_ = new GenerateParallelCommand(this);

            // TryFindResource returns null for an unknown key, and the as cast gives null for a
            // resource of another type, so Image_ may be null.
            this.Image_ = RunEnviroment.CurrentApp_.TryFindResource("scenset_section_icon") as BitmapImage;
        }

        /// <summary>
        /// Null until save_as picks a path or load_fromXensFile is called; save treats null as the
        /// signal to ask for a path.
        /// </summary>
        public FileInfo ThisFile_ { get; set; }

        string selectedScenarioInfoName_;
        public string SelectedScenarioInfoName_
        {
            get { return selectedScenarioInfoName_; }
            set
            {
                if (selectedScenarioInfoName_ != value)
                {
                    selectedScenarioInfoName_ = value;
                    RaisePropertyChanged("SelectedScenarioInfoName_");
                }
            }
        }

        ObservableCollection<ScenarioGeneratorViewModel> scenarioSet_;
        /// <summary>
        /// Browsable(false) keeps this collection out of property grids.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<ScenarioGeneratorViewModel> ScenarioSet_
        {
            get { return scenarioSet_; }
            set
            {
                if (scenarioSet_ != value)
                {
                    scenarioSet_ = value;
                    RaisePropertyChanged("ScenarioSet_");
                }
            }
        }

        string scenarioCollectionName_;
        public string ScenarioCollectionName_
        {
            get { return scenarioCollectionName_; }
            set
            {
                if (scenarioCollectionName_ != value)
                {
                    scenarioCollectionName_ = value;
                    RaisePropertyChanged("ScenarioCollectionName_");
                }
            }
        }

        protected string description_;

        /// <summary>
        /// Starts at 1.0.0 and is replaced only when check_update parses a reply successfully.
        /// </summary>
        public Version LastVersion_ = new Version(1, 0, 0);
        /// <summary>
        /// Posts {"app":"lanvirel"} and reads "version" from the reply. Any failure keeps the
        /// previous LastVersion_ and logs a line, whether it is a network error, a missing field
        /// (new Version(null) throws) or a bad format. A single number such as "2" is also
        /// rejected, because Version needs at least major.minor: "2.1" parses, "2" throws.
        /// </summary>
        public void check_update()
        {
            JObject jreq = new JObject();
            jreq["app"] = "lanvirel";

            try
            {
                var jres = HttpClientHelper.SendPost3(jreq, SystemVariable.LastVersionURL_);
                JObject jobj = jres;
                var versionstr = (string)jobj["version"];

                LastVersion_ = new Version(versionstr);
            }
            catch (Exception)
            {
                MainWindow.OutputViewModel_.addOutput("version check fail.");
            }
        }

        public BitmapImage Image_ { get; set; }
        /// <summary>
        /// Computed from the list on every read, and assignments are discarded. Adding or removing
        /// items does not raise this name by itself; the add methods raise it explicitly.
        /// </summary>
        public int ScenarioInfoNum_
        {
            get { return ScenarioInfoList_.Count; }
            set
            {

            }
        }
        /// <summary>
        /// DisplayName and Category label this property when it is shown in a property grid.
        /// </summary>
        [DisplayName("Description")]
        [Category("Common")]
        public string Description_
        {
            get { return this.description_; }
            set
            {
                if (this.description_ != value)
                {
                    this.description_ = value;
                    this.RaisePropertyChanged("Description_");
                }
            }
        }

        ObservableCollection<ScenarioInfo> scenarioInfoList_;
        public ObservableCollection<ScenarioInfo> ScenarioInfoList_
        {
            get { return scenarioInfoList_; }
            set
            {
                if (scenarioInfoList_ != value)
                {
                    scenarioInfoList_ = value;
                    RaisePropertyChanged("ScenarioInfoList_");
                }
            }
        }

        public void save()
        {
            // With no file yet, saving becomes a save-as, which shows the dialog and writes
            // nothing if the user cancels.
            if (ThisFile_ == null)
            {
                save_as();
                return;
            }

            string scensjson = build_xens();
            if (scensjson == "err")
            {
                return;
            }

            // WriteAllText creates the file or overwrites it with the built text.
            File.WriteAllText(this.ThisFile_.FullName, scensjson);
            file_history_log();
        }

        public string build_xens()
        {
            StringBuilder sb;
            BuildError error;

            // Each scenario's build_contents output is followed by "@": contents "A" and "B" give
            // "A@B@". One BuildError instance is shared by all scenarios in a call. An empty list
            // throws, and any exception is reported to the output view and then rethrown, so save
            // and save_as stop before writing.
            try
            {
                sb = new StringBuilder();

                if (this.scenarioInfoList_.Count == 0)
                    throw new Exception("a scenario is needed.");

                error = new BuildError();
                foreach (var scens in this.scenarioInfoList_)
                {
                    sb.Append(scens.build_contents(error) + "@");
                }
            }
            catch (Exception e)
            {
                MainWindow.OutputViewModel_.addOutput("scenario file build error.");
                MainWindow.OutputViewModel_.addException(e);
                throw e;
            }

            return sb.ToString();
        }

        public void save_as()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // Presets the dialog with the current set name and restricts it to .xens files.
            sfd.FileName = this.ScenarioCollectionName_;
            sfd.Filter = "Scenario Set (.xens)|*.xens";

            // ShowDialog returns a nullable bool; GetValueOrDefault turns null into false, so only
            // a confirmed choice goes on.
            if (sfd.ShowDialog().GetValueOrDefault() == true)
            {
                string filepath = sfd.FileName;
                // ThisFile_ is set before the text is built, so if build_xens throws, the instance
                // keeps the new path and a later save writes there without showing a dialog.
                this.ThisFile_ = new FileInfo(filepath);

                string scenariojson = build_xens();
                if (scenariojson == "err")
                {
                    return;
                }

                File.WriteAllText(this.ThisFile_.FullName, scenariojson);
                file_history_log();

                // Happens after the write, so the name follows the file: choosing "rates.xens"
                // renames the set to "rates".
                this.ScenarioCollectionName_ = Path.GetFileNameWithoutExtension(filepath);

                ScenarioSetRecentHistory.Recode(this.ThisFile_);
            }
        }
        void file_history_log()
        {
        }

        /// <summary>
        /// Produces a JSON object with scenset_nm, file_url and scen_list (one get_fileinfo_json
        /// entry per scenario), the same keys load_fromXensFile reads. ThisFile_ must be set, or
        /// reading FullName throws a NullReferenceException, which is rethrown. An empty list
        /// throws only after the name and path have been added.
        /// </summary>
        private string build_json_xens()
        {
            JObject jscensset;
            JArray jlist;
            try
            {
                jscensset = new JObject();
                jscensset.Add("scenset_nm", this.ScenarioCollectionName_);
                jscensset.Add("file_url", ThisFile_.FullName);
                jlist = new JArray();

                if (this.scenarioInfoList_.Count == 0)
                    throw new Exception("a scenario is needed.");

                foreach (var scens in this.scenarioInfoList_)
                {
                    jlist.Add(scens.get_fileinfo_json());
                }
                jscensset.Add("scen_list", jlist);
            }
            catch (Exception e)
            {
                throw e;
            }
            return jscensset.ToString();
        }
        public void addNewScenarioInfo()
        {
            // A new LoadViewModel is made for each call, and get_new_scenario receives the names
            // of the scenarios already in the list.
            LoadViewModel lvm = new LoadViewModel(this);
            var snlist = scenarioInfoList_.Select(id => id.Name_).ToList();
            var scenario_info = lvm.get_new_scenario(snlist);
            // Flagged as new here, unlike entries added through addScenarioInfo.
            scenario_info.IsNewScenario_ = true;

            ScenarioInfoList_.Add(scenario_info);
            // Raised by hand because ScenarioInfoNum_ is computed and the list change alone does
            // not notify it.
            RaisePropertyChanged("ScenarioInfoNum_");
        }

        //시나리오 파일을 열었을때, 추가하는 메서드
        public void addScenarioInfo(ScenarioInfo scenInfo)
        {
            // Adds the entry as given: it is not flagged as new and its name is not checked
            // against the names already in the list.
            ScenarioInfoList_.Add(scenInfo);
            RaisePropertyChanged("ScenarioInfoNum_");
        }

        public void generate(GenInfomation geninfo)
        {
            // The job name is the set name plus a suffix, so set "rates" gives "rates generate
            // all".
            string genjob = ScenarioCollectionName_ + " generate all";
            MainWindow.OutputViewModel_.startJob(genjob);

            var scenariosForOutput = new List<ScenarioInfo>();
            // The filter keeps list order, not selection order: with a list of S1, S2, S3 and a
            // selection of S3 and S1, the scenarios become S1, S3 with GenOrder_ 0 and 1.
            foreach (var v in ScenarioInfoList_)
            {
                if (geninfo.SelectedScenNames_.Contains(v.Name_))
                {
                    scenariosForOutput.Add(v);
                }
            }

            MainWindow.OutputViewModel_.setOutputScenarioInfo(scenariosForOutput);

            // Scenarios run one after another on the calling thread, so an exception from one
            // stops the loop before the rest run.
            for (int i = 0; i < scenariosForOutput.Count; i++)
            {
                // Each scenario gets its own object from Clone, so setting GenOrder_ leaves the
                // caller's geninfo and the previous scenario's copy unchanged. If Clone returns
                // another type, the as cast gives null and the next line throws.
                var generate_information = geninfo.Clone() as GenInfomation;
                generate_information.GenOrder_ = i;
                scenariosForOutput[i].generate(generate_information);
            }
        }

        public void generate_parallel(GenInfomation geninfo)
        {
            // With ThreadNum_ 4 and set "rates", the job name reads "rates generate
            // parallel(4)all", with no space before "all".
            string genjob = ScenarioCollectionName_ +
                " generate parallel(" + geninfo.ThreadNum_ + ")" +
                "all";
            MainWindow.OutputViewModel_.startJob(genjob);
            // As in generate, the output view gets this run's scenarios; the engine's lines (gen
            // order 0) would otherwise land in the log of an earlier generate, or in none.
            MainWindow.OutputViewModel_.setOutputScenarioInfo(this.ScenarioInfoList_.ToList());

            // Unlike generate, this includes every scenario whatever the selection, and all of
            // them receive the same geninfo object without cloning.
            foreach (var v in this.ScenarioInfoList_)
            {
                v.generate_parallel(geninfo);
            }
            // Reached only if no scenario throws.
            MainWindow.OutputViewModel_.endJob(genjob);
        }

        /// <summary>
        /// Builds a new ScenarioSummaryView bound to this instance on every call, so each caller
        /// gets its own control.
        /// </summary>
        public Control view()
        {
            ScenarioSummaryView ssv = new ScenarioSummaryView();
            ssv.setViewModel(this);
            return ssv;
        }

        public void removeScenarioInfo(ScenarioInfo selected)
        {
            // Removing an item that is not in the list does nothing.
            scenarioInfoList_.Remove(selected);
        }

        /// <summary>
        /// Returns the constant "Scens" for every set, whatever its name; ScenName below returns
        /// the same value.
        /// </summary>
        public string ScenID()
        {
            return "Scens";
        }
        public string ScenName()
        {
            return "Scens";
        }


        public void load_fromXensFile(FileInfo file)
        {
            // Assigned before the file is read, so a read or parse failure still leaves ThisFile_
            // pointing at this file.
            ThisFile_ = file;

            JObject jobj;
            using (StreamReader sr = new StreamReader(file.FullName))
            {
                // Reads the whole file as text; JObject.Parse throws on invalid JSON or on a root
                // that is not an object.
                jobj = JObject.Parse(sr.ReadToEnd());
            }

            // A missing scenset_nm key sets the name to null.
            this.ScenarioCollectionName_ = (string)jobj["scenset_nm"];

            // A missing scen_list key makes jscenarios null and the foreach throw; a value that is
            // not an array makes the cast throw.
            var jscenarios = (JArray)jobj["scen_list"];

            foreach (var jscen in jscenarios)
            {
                // Each entry's file_url is a path handed to the open-file command; the current
                // scenario list is not cleared here first.
                FileInfo xensf = new FileInfo((string)jscen["file_url"]);
                OpenFileScenarioCommand_.load_file(xensf);
            }
        }

        public ScenarioInfo SelectedScenarioInfo_
        {
            get
            {
                // Linear search by name: the first match wins, so among duplicate names the later
                // entries are never returned, and null comes back when nothing matches. It is
                // recomputed on each read and has no change notification of its own.
                foreach (var v in scenarioInfoList_)
                {
                    if (v.Name_ == selectedScenarioInfoName_)
                        return v;
                }
                return null;
            }
        }
    }
}
