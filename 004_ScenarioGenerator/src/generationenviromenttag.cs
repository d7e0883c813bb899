/*
 * Models the GENERATIONENVIROMENT tag of a scenario definition. casting_section turns each generic
 * Section read under the tag into a typed General or Output object, or an UnKnownSection. Each
 * typed section's editor_build pulls values from KeyMap_ into bindable properties, and its
 * build_contents writes them back as "KEY=value;" lines under a bracketed header. General is also
 * the editable settings object behind a UI view: its setters notify only on real changes, its
 * IDataErrorInfo indexer validates the frequency anchor, and calculate_timegrid rebuilds a
 * time-grid preview from the current settings. State is shared outward in two ways: the MaxYear_
 * setter also writes the static GenerationEnviromentTag.MaxYear_, and the base currency and set
 * name live on the grandparent ScenarioInfo. Because of that, Parent_.Parent_ must be a
 * ScenarioInfo before editor_build, build_contents or build_json run.
 */
using InsuranceHedge;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using XenNetDLL;
namespace ScenarioGenerator
{
    public class GenerationEnviromentTag : Tag
    {
        /// <summary>
        /// Static, so one value shared by every instance: it holds whatever was last assigned
        /// through any General.MaxYear_ setter that actually changed, including the 10 each new
        /// General sets in its constructor.
        /// </summary>
        public static int MaxYear_ { get; set; }
        public GenerationEnviromentTag()
        {
            TagName_ = "GENERATIONENVIROMENT";
            SectionList_ = new System.Collections.ObjectModel.ObservableCollection<Section>();
        }

        /// <summary>
        /// Names are compared after ToUpper, so "general", "General" and "GENERAL" all select
        /// General. The typed instance is filled through copy(section) and returned in place of the
        /// generic one. Any other name is kept as an UnKnownSection rather than dropped.
        /// </summary>
        protected override Section casting_section(Section section)
        {
            if (section.SectionName_.ToUpper() == "GENERAL")
            {
                var cast = new General();
                cast.copy(section);
              
                return cast;
            }
            else if (section.SectionName_.ToUpper() == "OUTPUT")
            {
                var cast = new Output();
                cast.copy(section);
             
                return cast;
            }
            else
            {
                UnKnownSection unknown = new UnKnownSection();
                unknown.copy(section);
                return unknown;
            }
        }

        /// <summary>
        /// Editable GENERAL section. Every bindable property below follows one pattern: the setter
        /// stores the value and raises PropertyChanged with its own name only when the new value
        /// differs, so assigning the same value twice notifies once.
        /// </summary>
        public class General : Section, IDataErrorInfo
        {
            private string dim_;
            private DateTime referenceDate_;
            private string scenarioNum_;
            private string delimiter_;
            private int maxYear_;
            private int nPerYear_;
            private _RandomType rNDType_;
            private int rND_Seed_;
            private int rND_Skip_;
            private string rND_SubType_;
            private int threadNum_;
            private bool momentMatch_;
            private _FrequencyType frequency_;
            private int frequencyMonth_;
            private int frequencyDay_;
            private string resultID_;
            private bool isTimeGridRefresh_;
            /// <summary>
            /// Backing field for the lazily created RandomSettingCommand wrapper; it stays null
            /// until that getter is first read.
            /// </summary>
            public RelayCommand _randomSettingCommand;
            public string Dim_
            {
                get { return dim_; }
                set
                {
                    if (dim_ != value)
                    {
                        dim_ = value;
                        RaisePropertyChanged("Dim_");
                    }
                }
            }

            public DateTime ReferenceDate_
            {
                get { return referenceDate_; }
                set
                {
                    if (referenceDate_ != value)
                    {
                        referenceDate_ = value;
                        RaisePropertyChanged("ReferenceDate_");
                    }
                }
            }

            public string ScenarioNum_
            {
                get { return scenarioNum_; }
                set
                {
                    if (scenarioNum_ != value)
                    {
                        scenarioNum_ = value;
                        RaisePropertyChanged("ScenarioNum_");
                    }
                }
            }

            public string Delimiter_
            {
                get { return delimiter_; }
                set
                {
                    if (delimiter_ != value)
                    {
                        delimiter_ = value;
                        RaisePropertyChanged("Delimiter_");
                    }
                }

            }

            /// <summary>
            /// Besides the instance field, a change is copied into the static
            /// GenerationEnviromentTag.MaxYear_ before notifying. After view() has hooked
            /// General_PropertyChanged, the notification can also trigger a time-grid recompute.
            /// </summary>
            public int MaxYear_
            {
                get { return maxYear_; }
                set
                {
                    if (maxYear_ != value)
                    {
                        maxYear_ = value;
                        GenerationEnviromentTag.MaxYear_ = value;
                        RaisePropertyChanged("MaxYear_");
                    }
                }
            }

            /// <summary>
            /// Like MaxYear_, a change here can trigger calculate_timegrid through
            /// General_PropertyChanged.
            /// </summary>
            public int NPerYear_
            {
                get { return nPerYear_; }
                set
                {
                    if (nPerYear_ != value)
                    {
                        nPerYear_ = value;
                        RaisePropertyChanged("NPerYear_");
                    }
                }
            }

            public _RandomType RNDType_
            {
                get { return rNDType_; }
                set
                {
                    if (rNDType_ != value)
                    {
                        rNDType_ = value;
                        RaisePropertyChanged("RNDType_");
                    }
                }
            }

            public int RND_Seed_
            {
                get { return rND_Seed_; }
                set
                {
                    if (rND_Seed_ != value)
                    {
                        rND_Seed_ = value;
                        RaisePropertyChanged("RND_Seed_");
                    }
                }
            }

            public int RND_Skip_
            {
                get { return rND_Skip_; }
                set
                {
                    if (rND_Skip_ != value)
                    {
                        rND_Skip_ = value;
                        RaisePropertyChanged("RND_Skip_");
                    }
                }
            }

            public string RND_SubType_
            {
                get { return rND_SubType_; }
                set
                {
                    if (rND_SubType_ != value)
                    {
                        rND_SubType_ = value;
                        RaisePropertyChanged("RND_SubType_");
                    }
                }
            }

            public int ThreadNum_
            {
                get { return threadNum_; }
                set
                {
                    if (threadNum_ != value)
                    {
                        threadNum_ = value;
                        RaisePropertyChanged("ThreadNum_");
                    }
                }
            }

            public bool MomentMatch_
            {
                get { return momentMatch_; }
                set
                {
                    if (momentMatch_ != value)
                    {
                        momentMatch_ = value;
                        RaisePropertyChanged("MomentMatch_");
                    }
                }
            }

            public _FrequencyType Frequency_
            {
                get { return frequency_; }
                set
                {
                    if (frequency_ != value)
                    {
                        frequency_ = value;
                        RaisePropertyChanged("Frequency_");
                    }
                }
            }

            public int FrequencyMonth_
            {
                get { return frequencyMonth_; }
                set
                {
                    if (frequencyMonth_ != value)
                    {
                        frequencyMonth_ = value;
                        RaisePropertyChanged("FrequencyMonth_");
                    }
                }
            }

            public int FrequencyDay_
            {
                get { return frequencyDay_; }
                set
                {
                    if (frequencyDay_ != value)
                    {
                        frequencyDay_ = value;
                        RaisePropertyChanged("FrequencyDay_");
                    }
                }
            }

            public string ResultID_
            {
                get { return resultID_; }
                set
                {
                    if (resultID_ != value)
                    {
                        resultID_ = value;
                        RaisePropertyChanged("ResultID_");
                    }
                }
            }
            /// <summary>
            /// Gates the automatic recompute in General_PropertyChanged. It starts false, so
            /// editing MaxYear_ or NPerYear_ rebuilds the grid only after this is switched on.
            /// </summary>
            public bool IsTimeGridRefresh_
            {
                get { return isTimeGridRefresh_; }
                set
                {
                    if (isTimeGridRefresh_ != value)
                    {
                        isTimeGridRefresh_ = value;
                        RaisePropertyChanged("IsTimeGridRefresh_");
                    }
                }
            }

            private string memo_;
            public string Memo_
            {
                get { return memo_; }
                set
                {
                    if (memo_ != value)
                    {
                        memo_ = value;
                        RaisePropertyChanged("Memo_");
                    }
                }
            }

            /// <summary>
            /// Set to a RandomSettingCommand bound to this section in the constructor; the ICommand
            /// exposed to the view forwards to it.
            /// </summary>
            public RandomSettingCommand RandomSettingCommand_ { get; set; }
            /// <summary>
            /// Created once, on first read. The lambdas look up RandomSettingCommand_ each time
            /// they run, so replacing that property later is picked up by the existing wrapper
            /// without rebuilding it.
            /// </summary>
            public ICommand RandomSettingCommand
            {
                get
                {
                    if (_randomSettingCommand == null)
                    {
                        _randomSettingCommand = new RelayCommand(
                            param => this.RandomSettingCommand_.Execute(param),
                            param => this.RandomSettingCommand_.CanExecute(param)
                        );
                    }
                    return _randomSettingCommand;
                }
            }

            

            /// <summary>
            /// Object-level IDataErrorInfo message; always null, so only per-property messages from
            /// the indexer are ever reported.
            /// </summary>
            public string Error
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Per-property validation that bindings query by property name. Only FrequencyMonth_
            /// (1 to 12) and FrequencyDay_ (1 to 31) are checked; any other name returns null. For
            /// example, FrequencyMonth_ = 13 gives "Max Month is 12" and FrequencyDay_ = 0 gives
            /// "Min Day is 1". The day is checked against 31 whatever the month.
            /// </summary>
            public string this[string columnName]
            {
                get
                {
                    string result = null;
                
                    if (columnName == "FrequencyMonth_")
                    {
                        if (FrequencyMonth_ < 1)
                        {
                            result = "Min Month is 1";
                        }
                        else if (FrequencyMonth_ > 12)
                        {
                            result = "Max Month is 12";
                        }
                    }

                    if (columnName == "FrequencyDay_")
                    {
                        if (FrequencyDay_ < 1)
                        {
                            result = "Min Day is 1";
                        }
                        else if (FrequencyDay_ > 31)
                        {
                            result = "Max Day is 31";
                        }
                    }

                    return result;
                }
            }

            /// <summary>
            /// Written by build_contents as PROCESSMODELNAME_LIST through
            /// InputKeyValue.MakeListStr, which enumerates it, so it must be non-null by then. It
            /// is not set in this class and not read back by editor_build.
            /// </summary>
            public List<string> ProcessModelNameList_ { get; set; }

            private List<TimeGridData> timeGridDataList_;
            /// <summary>
            /// calculate_timegrid clears the current list and then assigns a new one. Because the
            /// reference changes, PropertyChanged fires; editing the existing list in place would
            /// not notify.
            /// </summary>
            public List<TimeGridData> TimeGridDataList_
            {
                get { return timeGridDataList_; }
                set
                {
                    if (timeGridDataList_ != value)
                    {
                        timeGridDataList_ = value;
                        RaisePropertyChanged("TimeGridDataList_");
                    }
                }
            }

            /// <summary>
            /// Every default goes through the property setters, so MaxYear_ = 10 also sets the
            /// static GenerationEnviromentTag.MaxYear_ to 10. RND_Seed_ is left at 0. ThreadNum_ is
            /// read from ScenarioGeneratorViewModel.SettingViewModel_, which must already exist
            /// before any General is constructed. isTimeGridRefresh_ is written to the field
            /// directly, so no notification is raised for it.
            /// </summary>
            public General() : base()
            {
                SectionName_ = "General";
                Dim_ = "1";
                ReferenceDate_ = DateTime.Now.Date;
                ScenarioNum_ = "100";
                Delimiter_ = "|";
                RNDType_ = _RandomType.Sobol;
                RND_Skip_ = 32768;
                RND_SubType_ = _SobolDirectionType.Jaeckel.ToString().ToUpper();
                ThreadNum_ = ScenarioGeneratorViewModel.SettingViewModel_.GeneralOptionCategory_.ThreadNumForParallel_;
                MomentMatch_ = true;
                MaxYear_ = 10;
                NPerYear_ = 12;
                Frequency_ = _FrequencyType.Month;
                FrequencyMonth_ = 1;
                FrequencyDay_ = 1;
                Visibility_ = false;
                Memo_ = "Memo Here";
                isTimeGridRefresh_ = false;
                
                // TimeGrid 
                TimeGridDataList_ = new List<TimeGridData>();

                // command
                RandomSettingCommand_ = new RandomSettingCommand(this);
            }

            /// <summary>
            /// Hooked in view(). Only MaxYear_ and NPerYear_ changes recompute the grid; edits to
            /// ReferenceDate_ or the frequency fields do not, although calculate_timegrid uses
            /// them.
            /// </summary>
            private void General_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "MaxYear_" || e.PropertyName == "NPerYear_")
                {
                    if (isTimeGridRefresh_)
                        calculate_timegrid();
                }
            }

            /// <summary>
            /// Delegates to the parent tag, so Parent_ must be set before this is called.
            /// </summary>
            public override string ScenID()
            {
                return this.Parent_.ScenID();
            }

            public override string ScenName()
            {
                return this.Parent_.ScenName();
            }


            /// <summary>
            /// Builds the editor control and loads this section into it. From then on the section
            /// listens to its own PropertyChanged, so horizon and step edits can refresh the time
            /// grid.
            /// </summary>
            public override Control view()
            {
                GeneralView view = new GeneralView();
                view.read_enviroment(this);
                this.PropertyChanged += General_PropertyChanged;
                return view;
            }

            /// <summary>
            /// Read-only summary control; unlike view(), it does not hook General_PropertyChanged.
            /// </summary>
            public Control summary_view()
            {
                GeneralSummaryView view = new GeneralSummaryView();
                view.read_enviroment(this);
                return view;
            }

            

            /// <summary>
            /// Missing optional keys fall back to defaults: strings become "Err", N_PERYEAR becomes
            /// 12, RND_SEED and RND_SKIP become 100 (not the constructor's 32768), the frequency
            /// month and day become 1, MOMENTMATCH becomes false, and REFERENCE_DATE becomes
            /// default(DateTime). MAXYEAR, RND_TYPE and FREQUENCY are indexed without a presence
            /// check. THREADNUM is written by build_contents but not read here, so ThreadNum_ keeps
            /// the settings value from the constructor.
            /// </summary>
            public override void editor_build()
            {
                Dim_ = KeyMap_.ContainsKey("DIM") ? KeyMap_["DIM"].Value_ : "Err";
                ReferenceDate_ = KeyMap_.ContainsKey("REFERENCE_DATE") ? ConvertingTool.ToDateTime(KeyMap_["REFERENCE_DATE"].Value_) : new DateTime();
                ScenarioNum_ = KeyMap_.ContainsKey("SCENARIO_NUM") ? KeyMap_["SCENARIO_NUM"].Value_ : "Err";
                Delimiter_ = KeyMap_.ContainsKey("DELIMITER") ? KeyMap_["DELIMITER"].Value_ : "Err";
                MaxYear_ = KeyMap_["MAXYEAR"].ToInt(); // It's must be required variable
                NPerYear_ = KeyMap_.ContainsKey("N_PERYEAR") ? KeyMap_["N_PERYEAR"].ToInt() : 12;
                // ToEnum parses case-insensitively; an unrecognised name yields the enum's zero
                // value rather than an exception.
                RNDType_ = KeyMap_["RND_TYPE"].ToEnum<_RandomType>();
                RND_Seed_ = KeyMap_.ContainsKey("RND_SEED") ? KeyMap_["RND_SEED"].ToInt() : 100;
                RND_Skip_ = KeyMap_.ContainsKey("RND_SKIP") ? KeyMap_["RND_SKIP"].ToInt() : 100;
                RND_SubType_ = KeyMap_.ContainsKey("RND_SUBTYPE") ? KeyMap_["RND_SUBTYPE"].Value_ : "Err";
                MomentMatch_ = KeyMap_.ContainsKey("MOMENTMATCH") ? KeyMap_["MOMENTMATCH"].ToBool() : false;

                Frequency_ = KeyMap_["FREQUENCY"].ToEnum<_FrequencyType>();
                FrequencyMonth_ = KeyMap_.ContainsKey("FREQUENCY_MONTH") ? KeyMap_["FREQUENCY_MONTH"].ToInt() : 1;
                FrequencyDay_ = KeyMap_.ContainsKey("FREQUENCY_DAY") ? KeyMap_["FREQUENCY_DAY"].ToInt() : 1;
                
                ResultID_ = KeyMap_.ContainsKey("RESULT_ID") ? KeyMap_["RESULT_ID"].Value_ : "Err";

                // BASE_CURRENCY
                (Parent_.Parent_ as ScenarioInfo).BaseCurrency_ = KeyMap_.ContainsKey("BASE_CURRENCY") ? KeyMap_["BASE_CURRENCY"].Value_ : OptionVariable.DefaultCurrency_.ToString();
            }

            /// <summary>
            /// Uses the same KEY=value; layout that editor_build reads, one key per line under
            /// [GENERAL]. ReferenceDate_ is written as yyyyMMdd, enum and subtype values are
            /// upper-cased, and MomentMatch_ is written as True or False. SCENARIO_ID, THREADNUM
            /// and PROCESSMODELNAME_LIST appear here but are not read back by editor_build.
            /// buildError is not used.
            /// </summary>
            public override string build_contents(BuildError buildError)
            {
                var builder = new StringBuilder();
                builder.AppendLine("[GENERAL]");
                builder.AppendLine("DIM=" + Dim_ + ";");
                builder.AppendLine("SCENARIO_ID=" + ScenID_ + ";");
                builder.AppendLine("REFERENCE_DATE=" + ReferenceDate_.ToString("yyyyMMdd") + ";");
                builder.AppendLine("SCENARIO_NUM=" + ScenarioNum_ + ";");
                builder.AppendLine("DELIMITER=" + Delimiter_ + ";");
                builder.AppendLine("MAXYEAR=" + MaxYear_ + ";");
                builder.AppendLine("N_PERYEAR=" + NPerYear_ + ";");
                builder.AppendLine("RND_TYPE=" + RNDType_.ToString().ToUpper() + ";");
                builder.AppendLine("RND_SEED=" + RND_Seed_ + ";");
                builder.AppendLine("RND_SKIP=" + RND_Skip_ + ";");
                builder.AppendLine("RND_SUBTYPE=" + RND_SubType_.ToUpper() + ";");
                builder.AppendLine("MOMENTMATCH=" + MomentMatch_.ToString() + ";");
                builder.AppendLine("THREADNUM=" + ThreadNum_.ToString() + ";");

                builder.AppendLine("FREQUENCY=" + Frequency_.ToString().ToUpper() + ";");
                builder.AppendLine("FREQUENCY_MONTH=" + FrequencyMonth_.ToString().ToUpper() + ";");
                builder.AppendLine("FREQUENCY_DAY=" + FrequencyDay_.ToString().ToUpper() + ";");
                builder.AppendLine("RESULT_ID=" + ResultID_ + ";");

                builder.AppendLine("BASE_CURRENCY=" + (Parent_.Parent_ as ScenarioInfo).BaseCurrency_ + ";");

                // MakeListStr leaves a trailing '|': for example, [A, B] becomes
                // "PROCESSMODELNAME_LIST=A|B|;". InputKeyValue's list parsers drop the empty last
                // piece.
                builder.AppendLine("PROCESSMODELNAME_LIST=" + InputKeyValue.MakeListStr(ProcessModelNameList_) + ";");

                return builder.ToString();
            }

            // TimeGrid
            public void calculate_timegrid()
            {
                
                // Reads the backing fields and sends them to TimeGrid.timegrid_build wrapped as
                // {"input_parameter": {...}}, with the date as yyyy-MM-dd rather than the yyyyMMdd
                // used in build_contents. The reply must hold parallel arrays no, t, date and dt.
                // The length of no sets the row count, so the other arrays must be at least that
                // long.
                TimeGridDataList_.Clear();
                var json = new JObject();
                var param = new JObject();
                param["referenceDate"] = this.ReferenceDate_.ToString("yyyy-MM-dd");
                param["maxYear"] = maxYear_;
                param["nPerYear"] = nPerYear_;
                param["frequency"] = frequency_.ToString();
                param["frequency_day"] = frequencyDay_;
                param["frequency_month"] = frequencyMonth_;
                json["input_parameter"] = param;

                var result = TimeGrid.timegrid_build(json);

                var no = (JArray)result["no"];
                var t = (JArray)result["t"];
                var date = (JArray)result["date"];
                var dt = (JArray)result["dt"];

                TimeGridData[] array = new TimeGridData[no.Count];
                for (int i = 0; i < no.Count; i++)
                {
                    array[i] = new TimeGridData();
                    array[i].No_ = (int)no[i];
                    array[i].T_ = (double)t[i];
                    array[i].DT_ = (double)dt[i];
                    array[i].RefDateStr_ = (string)date[i];
                }
                // Assigning a fresh list rather than refilling the cleared one changes the
                // reference, so the setter raises TimeGridDataList_ for bound views.
                TimeGridDataList_ = new List<TimeGridData>(array.ToList());
            }

            /// <summary>
            /// SetName comes from the grandparent ScenarioInfo. ReferenceDate_ is stored as a JSON
            /// date value, and RNDSKip as a string, while RNDSeed, MAXYEAR and THREADNUM are stored
            /// as numbers.
            /// </summary>
            public override JObject build_json()
            {
                JObject result = new JObject();
                result["SetName"] = (Parent_.Parent_ as ScenarioInfo).ScenSetName_;
                result["ScenName"] = ScenID_;
                result["ResultName"] = ResultID_;
                result["ReferenceDate"] = ReferenceDate_;
                result["SimulationNum"] = ScenarioNum_;
                result["RNDType"] = RNDType_.ToString();
                result["RNDSubType"] = RND_SubType_.ToString();
                result["RNDSKip"] = RND_Skip_.ToString();
                result["RNDSeed"] = RND_Seed_;
                result["MOMENTMATCH"] = MomentMatch_;
                result["THREADNUM"] = ThreadNum_;
                result["MAXYEAR"] = MaxYear_;
                result["FREQUENCY"] = Frequency_.ToString();
                return result;
            }
        }

        /// <summary>
        /// OUTPUT section holding two values as raw strings. They default to "FALSE" on
        /// construction, become "Err" when a key is missing on load, and are written back verbatim,
        /// without the upper-casing General applies to its enums.
        /// </summary>
        public class Output : Section
        {
            private string referenceDate_;
            private string yearFraction_;

            public string ReferenceDate_
            {
                get { return referenceDate_; }
                set
                {
                    if (referenceDate_ != value)
                    {
                        referenceDate_ = value;
                        RaisePropertyChanged("ReferenceDate_");
                    }
                }
            }

            public string YearFraction_
            {
                get { return yearFraction_; }
                set
                {
                    if (yearFraction_ != value)
                    {
                        yearFraction_ = value;
                        RaisePropertyChanged("YearFraction_");
                    }
                }
            }

            public Output() : base()
            {
                SectionName_ = "Output";

                ReferenceDate_ = "FALSE";
                YearFraction_ = "FALSE";
                Visibility_ = false;
            }

            public override string ScenID()
            {
                return this.Parent_.ScenID();
            }

            public override string ScenName()
            {
                return this.Parent_.ScenName();
            }

            public override void editor_build()
            {
                ReferenceDate_ = KeyMap_.ContainsKey("REFERENCE_DATE") ? KeyMap_["REFERENCE_DATE"].Value_ : "Err";
                YearFraction_ = KeyMap_.ContainsKey("YEARFRACTION") ? KeyMap_["YEARFRACTION"].Value_ : "Err";
            }
            public override string build_contents(BuildError buildError)
            {
                var builder = new StringBuilder();
                builder.AppendLine("[OUTPUT]");
                builder.AppendLine("REFERENCE_DATE=" + ReferenceDate_ + ";");
                builder.AppendLine("YEARFRACTION=" + YearFraction_ + ";");
                return builder.ToString();
            }

        }
    }
}
