/*
 * Holds one scenario definition as a tree of seven fixed sections. It parses that tree from tagged
 * text, rebuilds the text from it, and drives shock generation runs. Text comes in through
 * load_from_scenfile or load_from_scentext, which call parsing to split the tagged blocks into
 * sections at indices 0 to 6 and then call editor_build; the typed section accessors depend on
 * that fixed index order. build_contents joins the sections back into text for save, save_as and
 * both generation methods, which check the result, record a history row, write the text to the
 * temp input folder and start an external run. The set name lives on the ancestor view model and
 * the result name in the environment section, so both are shared state rather than fields of this
 * class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using InsuranceHedge;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Linq;
using System.Data.SqlClient;
using XenReportBuilder;
using System.Windows.Input;

namespace ScenarioGenerator
{
    /// <summary>
    /// Acts as the root section: its SectionList_ holds the seven top-level sections, and the
    /// IDataErrorInfo members supply the name validation that bound editors display.
    /// </summary>
    public class ScenarioInfo : Section, IGenerate, IDataErrorInfo
    {
        /// <summary>
        /// Created on the first read of GenerateSectionCommand and cached after that. Both
        /// delegates look up GenerateSectionCommand_ each time they run, so replacing that property
        /// later changes what the cached command executes.
        /// </summary>
        public RelayCommand _generateSectionCommand;
        public FileInfo ThisFile_ { get; set; }
        public GenerateSectionCommand GenerateSectionCommand_ { get; set; }
        public ICommand GenerateSectionCommand
        {
            get
            {
                if (_generateSectionCommand == null)
                {
                    _generateSectionCommand = new RelayCommand(param => GenerateSectionCommand_.Execute(param),
                                                               param => GenerateSectionCommand_.CanExecute(param));
                }
                return _generateSectionCommand;
            }
        } 

        public ScenarioGeneratorViewModel Ancestor_ { get; set; }

        [Browsable(false)]
        private BuildError BuildError_;

        /// <summary>
        /// Sets defaults and commands only and adds no sections, so the section accessors,
        /// ResultName_ and ProcessNum_ are usable only after parsing or parsing2 has filled
        /// SectionList_.
        /// </summary>
        public ScenarioInfo( ScenarioGeneratorViewModel ancestor )
        {
            Ancestor_ = ancestor;
            SectionName_ = "ScenarioInfo";

            //
            // initialize variable
            //
            t_Count_ = 1200;
            // generateShocks and generateShocks_parallel start each run with a fresh one, so errors
            // of an earlier run do not block the next.
            BuildError_ = new BuildError();
            isNewScenario_ = false;

            //
            // set Command
            //
            GenerateSectionCommand_ = new GenerateSectionCommand( this );
            DeleteSectionCommand_ = new DeleteSectionCommand( this );

            //
            // set Image
            //                        
            Image_ = Application.Current.TryFindResource( "scenario_section_icon" ) as BitmapImage;
            isValidTest_ = false;
        }

        private bool isNewScenario_;
        /// <summary>
        /// Cleared by save_as after a successful write.
        /// </summary>
        public bool IsNewScenario_
        {
            get { return isNewScenario_; }
            set
            {
                if (isNewScenario_ != value)
                {
                    isNewScenario_ = value;
                    RaisePropertyChanged("IsNewScenario_");
                }
            }
        }

        /// <summary>
        /// Reads and writes the ancestor's collection name, so every scenario under the same
        /// ancestor sees the same value, but only this instance raises the change notification.
        /// </summary>
        public string ScenSetName_
        {
            get { return Ancestor_.ScenarioCollectionName_; }
            set
            {
                if( Ancestor_.ScenarioCollectionName_ != value )
                {
                    Ancestor_.ScenarioCollectionName_ = value;
                    RaisePropertyChanged( "ScenSetName_" );
                }
            }
        }

        /// <summary>
        /// Stored as the result ID of the environment section at index 0, so it needs a parsed
        /// SectionList_. generateShocks uses it to locate the result folder for INPUTINFO.json and
        /// the report files.
        /// </summary>
        public string ResultName_
        {
            get { return enviromentSection().getResultID(); }
            set
            {
                if( enviromentSection().getResultID() != value )
                {
                    enviromentSection().setResultID( value );
                    RaisePropertyChanged( "ResultName_" );
                }
            }
        }

        private string name_;
        /// <summary>
        /// Setting a name also sets ID_ to the same text, so after any rename ID_ equals Name_.
        /// parsing sets ID_ from SCENARIO_ID and then sets Name_ to it, which keeps the two equal.
        /// </summary>
        public string Name_
        {
            get { return name_; }
            set
            {
                if (name_ != value)
                {
                    name_ = value;
                    ID_ = value;
                    RaisePropertyChanged("Name_");
                    RaisePropertyChanged("ScenID_");
                    RaisePropertyChanged("ScenName_");
                }
            }
        }

        private string id_;
        public string ID_
        {
            get { return id_; }
            set
            {
                if (id_ != value)
                {
                    id_ = value;
                    RaisePropertyChanged("ID_");
                }
            }
        }

        /// <summary>
        /// Defaults to 1200 in the constructor. Its value is written into the T_COUNT column of
        /// each history row.
        /// </summary>
        private int t_Count_;
        [Browsable(false)] 
        public int T_Count_
        {
            get { return t_Count_; }
            set
            {
                if( t_Count_ != value )
                {
                    t_Count_ = value;
                    RaisePropertyChanged("T_Count_");
                }
            }
        }

        [Browsable( false )]
        public int ProcessNum_
        {
            // Read through from the processes section at index 4, so it always reflects that
            // section; assignments have no effect.
            get { return processesSection().ProcessNum_; }
            set { }
        }

        private string baseCurrency_;
        public string BaseCurrency_
        {
            get { return baseCurrency_; }
            set
            {
                if (baseCurrency_ != value)
                {
                    baseCurrency_ = value;
                    RaisePropertyChanged("BaseCurrency_");
                }
            }
        }

        private bool isValidTest_;

        /// <summary>
        /// When true at the start of generateShocks, each process model gets valid-test settings
        /// before the build. After the run, a validation report is generated and shown.
        /// </summary>
        public bool IsValidTest_
        {
            get { return isValidTest_; }
            set
            {
                if (isValidTest_ != value)
                {
                    isValidTest_ = value;
                    RaisePropertyChanged("IsValidTest_");
                }
            }
        }

        /// <summary>
        /// These accessors map fixed positions 0 to 6 in SectionList_ to section types, in the same
        /// order that parsing and parsing2 add them. The direct casts throw InvalidCastException if
        /// a different section type sits at a position, and indexing fails if fewer sections exist.
        /// </summary>
        public EnviromentSection enviromentSection()
        {
            return (EnviromentSection)SectionList_[0];
        }

        public VariablesSection variablesSection()
        {
            return (VariablesSection)SectionList_[1];
        }

        public ExchangesSection exchangesSection()
        {
            return (ExchangesSection)SectionList_[2];
        }

        public CalculationsSection calculationSection()
        {
            return (CalculationsSection)SectionList_[3];
        }

        public ProcessesSection processesSection()
        {
            return (ProcessesSection)SectionList_[4];
        }

        public ShocksSection shocksSection()
        {
            return (ShocksSection)SectionList_[5];
        }

        public ResultsSection resultsSection()
        {
            return (ResultsSection)SectionList_[6];
        }

        public string Error
        {
            // Returning null reports no object-level error; validation is reported per property
            // through the indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                string result = null;
                IEnumerable<string> name_exist_list;
                // Only Name_ is validated; every other column returns null, which means valid.
                if (columnName == "Name_")
                {
                    // Collects the names of the ancestor's other scenarios, excluding this
                    // instance; the query is lazy and runs when Contains is called. Example: with
                    // scenarios named A and B, renaming B to A gives "Name is duplicated.", while
                    // an empty name gives the enter-a-Name message first.
                    name_exist_list = Ancestor_.ScenarioInfoList_
                                               .Where(s => s != this)
                                               .Select(s => s.Name_);

                    if (string.IsNullOrEmpty(Name_))
                        result = "Please enter a Name";
                    else if (name_exist_list.Contains(Name_))
                        result = "Name is duplicated.";
                }

                return result;
            }
        }

        /// <summary>
        /// Scenario identity for the section tree comes from ID_ and Name_, which both parsing
        /// methods set from SCENARIO_ID.
        /// </summary>
        public override string ScenID()
        {
            return ID_;
        }

        public override string ScenName()
        {
            return Name_;
        }

        [Browsable(false)]
        public DatabaseLayer.clsSCENARIO_GEN_TXT_TB DAO_ { get; set; }        

        #region parsing

        /// <summary>
        /// Rebuilds the whole tree from sourceText_. It clears SectionList_, adds seven empty
        /// top-level sections, fills indices 0 to 5 from the matching tag blocks, and finally loads
        /// results into index 6. Each \r\n pair is removed before tag extraction; a lone \n is left
        /// in place. The method returns 0 whenever it returns; any failure surfaces as an
        /// exception.
        /// </summary>
        public int parsing()
        {
            int error = 0;
            sourceText_ = sourceText_.Replace( "\r\n", "" );

            SectionList_.Clear();

            TagParser tp = new TagParser( sourceText_ );

            String generationenviromentLine;
            String variableinfoLine;
            String exchangeinfoLine;
            String calculationinfoLine;
            String processinfoLine;
            String shockinfoLine;

            GenerationEnviromentTag generationenviromentTag = new GenerationEnviromentTag();
            VariableInfoTag variableinfoTag = new VariableInfoTag();
            ExchangeInfoTag exchangeinfoTag = new ExchangeInfoTag();
            CalculationInfoTag calculationinfoTag = new CalculationInfoTag();
            ProcessInfoTag processinfoTag = new ProcessInfoTag();
            ShockInfoTag shockinfoTag = new ShockInfoTag();


            // All seven sections exist before any tag is read. This keeps SectionList_[0] through
            // [6] valid while filling, and the layout matches the accessors even when a tag yields
            // no children.
            SectionList_.Add( new EnviromentSection() { Parent_ = this } );
            SectionList_.Add( new VariablesSection() { Parent_ = this } );
            SectionList_.Add( new ExchangesSection() { Parent_ = this } );
            SectionList_.Add( new CalculationsSection() { Parent_ = this } );
            SectionList_.Add( new ProcessesSection() { Parent_ = this } );
            SectionList_.Add( new ShocksSection() { Parent_ = this } );
            SectionList_.Add( new ResultsSection() { Parent_ = this } );

            //
            // Enviroment Parsing
            //        
            generationenviromentLine = tp.tag_inside( "GENERATIONENVIROMENT" );

            generationenviromentTag.read_input( generationenviromentLine );

            {
                Section environment_section_ = SectionList_[0];
                // Each parsed child is re-parented to the top-level section before being added, so
                // it refers to that section rather than to the tag object that produced it.
                foreach( Section s in generationenviromentTag.SectionList_ )
                {
                    s.setParent( environment_section_ );
                    environment_section_.SectionList_.Add( s );
                }
            }

            // Takes the scenario ID from key SCENARIO_ID of the first child of the environment
            // section. This assumes the GENERATIONENVIROMENT block produced at least one child
            // with that key. It must run before results are loaded, because that step uses id_.
            ID_ = SectionList_[0].SectionList_[0].KeyMap_["SCENARIO_ID"].Value_;
            Name_ = ID_;
            //
            // Variable Parsing
            //

            variableinfoLine = tp.tag_inside( "VARIABLEINFO" );

            variableinfoTag.read_input( variableinfoLine );

            {
                Section variable_section_ = SectionList_[1];
                foreach( Section s in variableinfoTag.SectionList_ )
                {
                    s.setParent( variable_section_ );
                    variable_section_.SectionList_.Add( s );
                }
            }

            //
            // Exchange Parsing
            //
            exchangeinfoLine = tp.tag_inside( "EXCHANGEINFO" );

            exchangeinfoTag.read_input( exchangeinfoLine );

            {
                Section exchange_section_ = SectionList_[2];
                foreach( Section s in exchangeinfoTag.SectionList_ )
                {
                    s.setParent( exchange_section_ );
                    exchange_section_.SectionList_.Add( s );
                }
            }            

            //
            // calculation Parsing
            //

            calculationinfoLine = tp.tag_inside( "CALCULATIONINFO" );

            calculationinfoTag.read_input( calculationinfoLine );

            {
                Section calc_section_ = SectionList_[3];
                foreach( Section s in calculationinfoTag.SectionList_ )
                {
                    s.setParent( calc_section_ );
                    calc_section_.SectionList_.Add( s );
                }
            }

            //
            // Process Parsing
            //

            processinfoLine = tp.tag_inside( "PROCESSINFO" );

            processinfoTag.read_input( processinfoLine );

            {
                Section process_section_ = SectionList_[4];
                foreach( Section s in processinfoTag.SectionList_ )
                {
                    s.setParent( process_section_ );
                    process_section_.SectionList_.Add( s );
                }
            }

            //
            // Shock Definition Parsing
            //

            shockinfoLine = tp.tag_inside( "SHOCKINFO" );

            shockinfoTag.read_input( shockinfoLine );
            {
                Section shocks_section_ = SectionList_[5];
                foreach( Section s in shockinfoTag.SectionList_ )
                {
                    s.setParent( shocks_section_ );
                    shocks_section_.SectionList_.Add( s );
                }
            }

            // load_result
            {
                ResultsSection results_section = SectionList_[6] as ResultsSection;
                // Results are looked up by the ancestor's collection name and the ID just parsed.
                // Parent_ is set again after loading, so the section still points at this scenario
                // afterwards.
                results_section.load_results( ScenSetName_, id_ );
                results_section.Parent_ = this;
            }

            return error;
        }

        /// <summary>
        /// Produces the same seven-section layout as parsing, but builds each top-level section
        /// fully and appends it only after its children are attached. An accessor therefore works
        /// only once its section has been appended, and if a step throws, SectionList_ keeps only
        /// the sections appended before it.
        /// </summary>
        public int parsing2()
        {
            int error = 0;
            sourceText_ = sourceText_.Replace("\r\n", "");

            SectionList_.Clear();

            TagParser tp = new TagParser(sourceText_);

            String generationenviromentLine;
            String variableinfoLine;
            String exchangeinfoLine;
            String calculationinfoLine;
            String processinfoLine;
            String shockinfoLine;

            GenerationEnviromentTag generationenviromentTag = new GenerationEnviromentTag();
            VariableInfoTag variableinfoTag = new VariableInfoTag();
            ExchangeInfoTag exchangeinfoTag = new ExchangeInfoTag();
            CalculationInfoTag calculationinfoTag = new CalculationInfoTag();
            ProcessInfoTag processinfoTag = new ProcessInfoTag();
            ShockInfoTag shockinfoTag = new ShockInfoTag();



            //
            // Enviroment Parsing
            //        
            generationenviromentLine = tp.tag_inside("GENERATIONENVIROMENT");

            generationenviromentTag.read_input(generationenviromentLine);

            Section environment_section_ = new EnviromentSection() { Parent_ = this };
            foreach (Section s in generationenviromentTag.SectionList_)
            {
                s.setParent(environment_section_);
                environment_section_.SectionList_.Add(s);
            }
            SectionList_.Add(environment_section_);

            // Reads the ID from the local environment section, which is already appended at index
            // 0 at this point.
            ID_ = environment_section_.SectionList_[0].KeyMap_["SCENARIO_ID"].Value_;
            Name_ = ID_;
            //
            // Variable Parsing
            //

            variableinfoLine = tp.tag_inside("VARIABLEINFO");

            variableinfoTag.read_input(variableinfoLine);

            Section variable_section_ = new VariablesSection() { Parent_ = this };
            foreach (Section s in variableinfoTag.SectionList_)
            {
                s.setParent(variable_section_);
                variable_section_.SectionList_.Add(s);
            }

            SectionList_.Add(variable_section_);

            //
            // Exchange Parsing
            //
            exchangeinfoLine = tp.tag_inside("EXCHANGEINFO");

            exchangeinfoTag.read_input(exchangeinfoLine);

            Section exchange_section_ = new ExchangesSection() { Parent_ = this };
            foreach (Section s in exchangeinfoTag.SectionList_)
            {
                s.setParent(exchange_section_);
                exchange_section_.SectionList_.Add(s);
            }

            SectionList_.Add(exchange_section_);

            //
            // calculation Parsing
            //
            calculationinfoLine = tp.tag_inside("CALCULATIONINFO");

            calculationinfoTag.read_input(calculationinfoLine);

            Section calc_section_ = new CalculationsSection() { Parent_ = this };
            foreach (Section s in calculationinfoTag.SectionList_)
            {
                s.setParent(calc_section_);
                calc_section_.SectionList_.Add(s);
            }

            SectionList_.Add(calc_section_);

            //
            // Process Parsing
            //

            processinfoLine = tp.tag_inside("PROCESSINFO");

            processinfoTag.read_input(processinfoLine);

            Section process_section_ = new ProcessesSection() { Parent_ = this };
            foreach (Section s in processinfoTag.SectionList_)
            {
                s.setParent(process_section_);
                process_section_.SectionList_.Add(s);
            }

            SectionList_.Add(process_section_);

            //
            // Shock Definition Parsing
            //

            shockinfoLine = tp.tag_inside("SHOCKINFO");

            shockinfoTag.read_input(shockinfoLine);

            Section shocks_section_ = new ShocksSection() { Parent_ = this };
            foreach (Section s in shockinfoTag.SectionList_)
            {
                s.setParent(shocks_section_);
                shocks_section_.SectionList_.Add(s);
            }

            SectionList_.Add(shocks_section_);
            

            // load_result
            ResultsSection results_section = new ResultsSection() { Parent_ = this };
            // Loads with the ID read above; the section is appended last, so it lands at index 6
            // as resultsSection expects.
            results_section.load_results(ScenSetName_, id_);
            results_section.Parent_ = this;
            SectionList_.Add(results_section);


            return error;
        }

        #endregion

        /// <summary>
        /// Joins the text of the top-level sections in list order. Errors that the sections report
        /// are collected in buildError, which the generation methods check with isGeneratable
        /// before starting a run.
        /// </summary>
        public override string build_contents( BuildError buildError )
        {
            StringBuilder sb = new StringBuilder();

            // The environment section receives the processes section before the loop, because
            // index 0 is built before index 4.
            enviromentSection().setProcessModelNameList( processesSection() );

            try
            {
                for (int i = 0; i < sectionList_.Count; ++i)
                {
                    sb.Append(sectionList_[i].build_contents( buildError ));
                }
                return sb.ToString();
            }
            catch( BuildContentsException ex )
            {
                // Any failure is rethrown as a BuildContentsException whose BuildContents_ holds
                // the text produced so far, which callers write to an .err file. Example: sections
                // 0 and 1 produced "E" and "V", and section 2 throws a BuildContentsException
                // carrying "X"; the new exception then carries "EVX". Any other exception type
                // would carry "EV" only.
                throw new BuildContentsException( ex ) { BuildContents_ = sb.ToString() + ex.BuildContents_ };
            }
            catch( Exception ex )
            {
                throw new BuildContentsException( ex ) { BuildContents_ = sb.ToString() };
            }            
        }

        /// <summary>
        /// Calls editor_build on each of the seven sections through the accessors, so all seven
        /// must exist. Shocks are handled before processes here, which differs from the list order.
        /// </summary>
        public override void editor_build()
        {
            enviromentSection().editor_build();
            variablesSection().editor_build();
            exchangesSection().editor_build();
            calculationSection().editor_build();
            shocksSection().editor_build();
            processesSection().editor_build();
            resultsSection().editor_build();
        }

        /// <summary>
        /// Creates a new view on every call and fills it from this scenario.
        /// </summary>
        public override System.Windows.Controls.Control view()
        {            
            ScenarioInfoView scenarioInfoView = new ScenarioInfoView();
            scenarioInfoView.read_scenario(this);
            return scenarioInfoView;
        }

        /// <summary>
        /// Writes the rebuilt text to ThisFile_, which save_as sets. Unlike the generation methods,
        /// it does not check isGeneratable before writing.
        /// </summary>
        public void save()
        {
            BuildError buildError = new BuildError();
            File.WriteAllText(this.ThisFile_.FullName, this.build_contents(buildError));
        }

        /// <summary>
        /// Reads the whole file into memory and closes the reader before any parsing starts.
        /// </summary>
        public void load_from_scenfile(FileInfo fi)
        {
            StreamReader scen_readstream = new StreamReader(fi.FullName);
            String contents = scen_readstream.ReadToEnd();
            scen_readstream.Close();
            load_from_scentext(contents);
        }

        /// <summary>
        /// The order matters: SourceText_ must be set before parsing, and editor_build needs the
        /// sections that parsing created.
        /// </summary>
        public void load_from_scentext(String contents)
        {
            DatabaseLayer.clsSCENARIO_GEN_TXT_TB gen_table = new DatabaseLayer.clsSCENARIO_GEN_TXT_TB();
            this.SourceText_ = contents;
            this.parsing();

            this.editor_build();
        }

        /// <summary>
        /// Runs one generation with threadNum both stored as GEN_TYPE and passed to the parallel
        /// runner. The steps are: build into a fresh BuildError_, take a new result ID, and only if
        /// the build is generatable insert the history row, write the input file and start the
        /// runner. A build that is not generatable throws an Exception with the error text, which
        /// the last catch prints to the output pane. Neither catch lets an exception reach the
        /// caller.
        /// </summary>
        public void generateShocks_parallel(string set_name, int threadNum)
        {
            string build_file_output;
        
            try
            {
                ExecuteManager em = new ExecuteManager();
                // The reference date is read before the build; the history row stores it in
                // yyyyMMdd form as REF_DT.
                DateTime ref_date = this.enviromentSection().getReferenceDate();
                this.BuildError_ = new BuildError();
                string build_file = this.build_contents( this.BuildError_ );

                // A new result ID is taken even when the build turns out not to be generatable. In
                // this method it is used only for the history row.
                string scenario_result_id = IDGenerator.getNewScenarioResultID();

                if( this.BuildError_.isGeneratable() )
                {
#region [ history save ]

                    DatabaseLayer.clsSCENARIO_GEN_HISTORY_TXT_TB tb_gen_history = new DatabaseLayer.clsSCENARIO_GEN_HISTORY_TXT_TB()
                           {
                               REF_DT = ref_date.ToString("yyyyMMdd"),
                               SCENARIO_ID = this.id_,
                               RESULT_ID = scenario_result_id,
                               SCENARIO_NM = this.name_,
                               GEN_SEQ = 0,
                               GEN_TYPE = threadNum,
                               SCENARIO_NUM = System.Convert.ToInt32( this.enviromentSection().getScenarioNum() ),
                               PROCESS_NUM = this.ProcessNum_,
                               T_COUNT = this.t_Count_,
                               DT = 0.0,
                               SCENARIO_TXT = build_file,
                               STATUS = 0,
                               STATUS_MESSAGE = "",
                               GEN_START_TIME = System.DateTime.Now.ToString( "yyyyMMddHHmmss" ),
                               GEN_END_TIME = ""
                           };

                    tb_gen_history.Insert();

#endregion

                    // Example: ID S01 gives S01_ followed by the 14-digit yyyyMMddHHmmss timestamp
                    // and .xen, written into the temp input folder.
                    build_file_output = this.id_ + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xen";
                    File.WriteAllText(SystemVariable.ScenarioInputTempPath_ + @"\" + build_file_output, build_file);

                    // The runner's inputs are static fields set one at a time, so all three must
                    // be assigned before execute is called.
                    ExecuteExe.scenario_file_temp_parallel.scenario_filename = build_file_output;
                    ExecuteExe.scenario_file_temp_parallel.setname = set_name;
                    ExecuteExe.scenario_file_temp_parallel.threadNum = threadNum;
                    ExecuteExe.scenario_file_temp_parallel.execute();
                }
                else
                {
                    throw new Exception(this.BuildError_.contents());
                }
            }
            catch (BuildContentsException ex)
            {
                // The partial text carried by the exception is saved with the same naming as the
                // .xen input but an .err extension, and the file name is printed so it can be
                // found.
                build_file_output = this.id_ + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".err";
                File.WriteAllText(SystemVariable.ScenarioInputTempPath_ + @"\" + build_file_output, ex.BuildContents_);

                MainWindow.OutputViewModel_.addOutput("scenario input building fail");
                MainWindow.OutputViewModel_.addOutput("error log : " + build_file_output);
            }
            catch (Exception ex)
            {
                MainWindow.OutputViewModel_.addOutput(ex.Message);
            }
        }

        public void testGenerate()
        {
        }

        /// <summary>
        /// Follows the same build, history and temp-file steps as the parallel version, with
        /// GEN_TYPE 0 and gen_order passed to the runner. The runner and the report generator run
        /// through Task.Run, so the calling thread is not blocked while they work. As an async void
        /// method, it returns to its caller at the first await that does not complete at once, and
        /// every exception inside its try is caught here and reported to the output pane.
        /// </summary>
        public async void generateShocks(String set_name, int gen_order)
        {
            // Tracks whether the process models still carry valid-test settings, so the finally
            // block removes them only if they were applied and not yet removed.
            bool validTestApplied = false;
            try
            {

                ExecuteManager em = new ExecuteManager();

                DateTime ref_date = this.enviromentSection().getReferenceDate();

                // Valid-test settings are applied before the build, so that they become part of
                // the generated input text. They are removed again once the run ends.
                if( isValidTest_ )
                {
                    foreach( ProcessModel pm in this.processesSection().get_processModel() )
                        pm.set_valid_test();
                    validTestApplied = true;
                }

                this.BuildError_ = new BuildError();
                string build_file = this.build_contents(this.BuildError_);
                string scenario_result_id = IDGenerator.getNewScenarioResultID();
                if (this.BuildError_.isGeneratable())
                {
                    DatabaseLayer.clsSCENARIO_GEN_HISTORY_TXT_TB tb_gen_history = new DatabaseLayer.clsSCENARIO_GEN_HISTORY_TXT_TB()
                       {
                           REF_DT = ref_date.ToString("yyyyMMdd"),
                           SCENARIO_ID = this.id_,
                           RESULT_ID = scenario_result_id,

                           SCENARIO_NM = this.name_,
                           GEN_SEQ = 0,
                           GEN_TYPE = 0,                          // CPU.
                           SCENARIO_NUM = System.Convert.ToInt32(this.enviromentSection().getScenarioNum()),
                           PROCESS_NUM = this.ProcessNum_,
                           T_COUNT = this.t_Count_,

                           DT = 0.0,

                           SCENARIO_TXT = build_file,
                           STATUS = 0,
                           STATUS_MESSAGE = "",
                           GEN_START_TIME = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
                           GEN_END_TIME = ""
                       };

                    tb_gen_history.Insert();


                    string filename = this.id_ + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xen";
                    File.WriteAllText(SystemVariable.ScenarioInputTempPath_ + @"\" + filename, build_file);
                    // lastgen.xen is overwritten on every run with the newest input, next to the
                    // timestamped copy.
                    File.WriteAllText(SystemVariable.ScenarioInputTempPath_ + @"\lastgen.xen", build_file);

                    //Child Process를 실행
                    var execute_result = await Task.Run( () => ExecuteExe.scenario_file_temp.execute( filename, set_name, gen_order ) );

                    // Runs only after the external run's task completes, whose returned value is
                    // not inspected. Results are then reloaded so the results section includes the
                    // new output.
                    this.resultsSection().load_results( this.ScenSetName_, this.ScenID_ );


#region [ Scenario Result 저장 ]

                    string info_filename = "INPUTINFO.json";
                    // The result folder comes from the set name, the scenario ID and the result
                    // name stored in the environment section. INPUTINFO.json in that folder
                    // receives the JSON from get_fileinfo_json.
                    string path = ScenarioInfoResult.ResultPath( this.ScenSetName_, this.ScenID_, this.ResultName_ );

                    File.WriteAllText( System.IO.Path.Combine( path, info_filename ), this.get_fileinfo_json().ToString() );
                    // Json Type으로의 저장.

#endregion


#region[ valid test result ]

                    if( isValidTest_ )
                    {
                        // Undoes the set_valid_test changes. If the run throws before this point,
                        // the finally block below removes them.
                        foreach( ProcessModel pm in this.processesSection().get_processModel() )
                            pm.remove_valid_test();
                        // Cleared at once so that the finally block does not remove the settings a
                        // second time.
                        validTestApplied = false;


                        //
                        // ValidTest_를 실행한다.
                        //
                        ValidTestArguments validTest_arguments = ValidTestArguments.GetDefaultArguments();
                        // The report arguments point at the same result folder, with report output
                        // under its report subfolder. They reach the generator as a JSON file
                        // whose path is passed to execute.
                        validTest_arguments.resultInfo.SetName = this.ScenSetName_;
                        validTest_arguments.resultInfo.ScenName = this.ScenID_;
                        validTest_arguments.resultInfo.ResultName = this.ResultName_;
                        validTest_arguments.reportInfo.ReportOutputFilesDir = System.IO.Path.Combine( path, "report" );

                        string report_json = JsonConvert.SerializeObject( validTest_arguments );

                        string report_arguments_filepathname = System.IO.Path.Combine( ScenarioInfoResult.ResultPath(this.ScenSetName_, this.ScenID_, this.ResultName_), "report_arguments.json" );
                        File.WriteAllText( report_arguments_filepathname, report_json );

                        var report_generate_exe = await Task.Run( () => ExecuteExe.validtest_report_generate.execute( report_arguments_filepathname ) );
                        // The report is shown only after the generator task has completed.
                        ValidTestReportCommand.ShowReport( path );
                    }
#endregion
                }
                else
                {
                    throw new Exception(this.BuildError_.contents());
                }
            }
            catch (BuildContentsException ex)
            {
                string info_filename = this.id_ + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".err";
                File.WriteAllText(SystemVariable.ScenarioInputTempPath_ + @"\" + info_filename, ex.BuildContents_);

                MainWindow.OutputViewModel_.addOutput("scenario input building fail");
                MainWindow.OutputViewModel_.addOutput("error log : " + info_filename);
            }
            catch (Exception ex)
            {
                MainWindow.OutputViewModel_.addException( ex );
            }
            finally
            {
                if( validTestApplied )
                {
                    foreach( ProcessModel pm in this.processesSection().get_processModel() )
                        pm.remove_valid_test();
                }
            }
        }

        /// <summary>
        /// Opens an output job, logs the order and starts generateShocks. That method catches its
        /// own exceptions, so this catch handles failures of the output calls. The Start Generating
        /// line is logged once generateShocks reaches its first pending await or finishes, so the
        /// external run may still be in progress when it appears.
        /// </summary>
        public void generate( GenInfomation geninfo )
        {
            string jobName = this.Name_ + " generate";
            try
            {
                MainWindow.OutputViewModel_.startJob( jobName );
                MainWindow.OutputViewModel_.addOutput( "gen_order : " + geninfo.GenOrder_ );
                
                this.generateShocks( geninfo.SetName_, geninfo.GenOrder_ );
                
                 MainWindow.OutputViewModel_.addOutput( "-------------- Start Generating --------------" );
            }
            catch( Exception ex )
            {
                // Joins the message, source and stack trace on separate lines, then marks the job
                // failed and rethrows.
                string exception = ex.Message + "\n";
                        exception += ex.Source + "\n";
                        exception += ex.StackTrace + "\n";                        
                
                MainWindow.OutputViewModel_.failJob( jobName, exception );
                MainWindow.OutputViewModel_.addOutput( "-------------- Fail Generating --------------" );
                throw ex;
            }
        }

        /// <summary>
        /// Wraps the parallel path in the same job handling. generateShocks_parallel is
        /// synchronous, so the Start line is logged after the runner's execute call returns. Its
        /// own catches keep build and run errors from reaching this catch.
        /// </summary>
        public void generate_parallel( GenInfomation geninfo )
        {
            string jobName = this.Name_ + " generate parallel";
            try
            {
                MainWindow.OutputViewModel_.startJob( jobName );

                this.generateShocks_parallel(geninfo.SetName_, geninfo.ThreadNum_);

                MainWindow.OutputViewModel_.addOutput("-------------- Start Parallel Generating --------------");
            }
            catch (Exception ex)
            {
                string exception = ex.Message + "\n";
                exception += ex.Source + "\n";
                exception += ex.StackTrace + "\n";

                MainWindow.OutputViewModel_.failJob(jobName, exception);
                MainWindow.OutputViewModel_.addOutput("-------------- Fail Parallel Generating --------------");
                throw ex;
            }
        }

        public void save_as(System.IO.FileInfo fi)
        {
            try
            {
                // ThisFile_ is set before writing, so later save calls target this file even if
                // this write throws.
                this.ThisFile_ = fi;
                File.WriteAllText(fi.FullName, this.build_contents(new BuildError()));
                
                // Setting the field directly clears the flag without a change notification.
                isNewScenario_ = false;
            }
            catch (System.Exception ee)
            {
                throw ee;
            }
        }

        #region [ to json format ]

        /// <summary>
        /// Builds one JSON object with one property per top-level section; generateShocks writes it
        /// as INPUTINFO.json. All seven sections must exist, because each is reached through its
        /// accessor.
        /// </summary>
        public JObject get_fileinfo_json()
        {
            JObject json_obj = new JObject();

            json_obj["enviroment"] = this.enviromentSection().build_json();
            json_obj["variables"] = this.variablesSection().build_json();
            json_obj["exchanges"] = this.exchangesSection().build_json();
            json_obj["calculation"] = this.calculationSection().build_json();
            json_obj["shocks"] = this.shocksSection().build_json();
            json_obj["processes"] = this.processesSection().build_json();
            json_obj["results"] = this.resultsSection().build_json();

            return json_obj;
        }

        #endregion
    }

}
