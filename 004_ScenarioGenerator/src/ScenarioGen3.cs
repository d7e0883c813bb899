/*
 * Builds the objects behind the scenario editor. LoadViewModel reads scenario sets, their linked
 * scenario texts, history copies or templates from the database or a template file, and turns each
 * into a ScenarioInfo by parsing and then building its editor. Currency is one currency section:
 * it takes its spot from a constant, an IRP spot or an FX model value, depending on its
 * calculation type. ExchangeInfoTag turns parsed sections named CURRENCY into Currency objects.
 * ExchangesSection owns those currencies, writes them out between #EXCHANGEINFO markers and
 * derives its child count from them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System.Windows.Documents;
using System.Data;

using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;

using DatabaseLayer;

namespace ScenarioGenerator
{
    public class LoadViewModel
    {
        /// <summary>
        /// Each ScenarioInfo built here is handed the ancestor view model, so the ancestor must be
        /// set before any list is loaded.
        /// </summary>
        public LoadViewModel(ScenarioGeneratorViewModel ancestor)
        {
            DAOList_ = new List<clsSCENARIO_SET_INFO_TB>();
            Ancestor_ = ancestor;
        }

        public ScenarioGeneratorViewModel Ancestor_ { get; set; }

        public List<clsSCENARIO_SET_INFO_TB> DAOList_ { get; set; }
        public clsSCENARIO_SET_INFO_TB SelectedDAO_ { get; set; }

        /// <summary>
        /// Refills DAOList_ in place, so existing references to the list see the new rows. The
        /// select runs on a fresh table object with no key set.
        /// </summary>
        public void data_load_db()
        {
            DAOList_.Clear();
            var tb = new clsSCENARIO_SET_INFO_TB();
            foreach (DataRow row in tb.Select().Select())
                DAOList_.Add(clsSCENARIO_SET_INFO_TB.Create(row));
        }

        public ObservableCollection<ScenarioInfo> get_scenarioList(clsSCENARIO_SET_INFO_TB clstb)
        {
            return get_scenarioList(clstb.SCENARIOSET_ID);
        }

        /// <summary>
        /// Each reference row of the set gives one scenario ID, and its text is loaded by that ID.
        /// A missing scenario throws and discards the whole list, so callers never get a partial
        /// set. Each scenario goes through parsing() and then editor_build(), in that order.
        /// </summary>
        public ObservableCollection<ScenarioInfo> get_scenarioList(string scenarioSet_id)
        {
            var list = new ObservableCollection<ScenarioInfo>();

            // Load referecne
            var tbRef = new clsSCENARIO_SET_REFERENCE_TB();
            tbRef.SCENARIOSET_ID = scenarioSet_id;
            foreach (DataRow row in tbRef.Select().Select())
            {
                // Load scenario information
                var tb = new clsSCENARIO_GEN_TXT_TB();
                // SelectOwn loads by this key; a zero return is taken to mean no row was found.
                tb.SCENARIO_ID = clsSCENARIO_SET_REFERENCE_TB.Create(row).SCENARIO_ID;
                // Not exist
                if (tb.SelectOwn() == 0)
                    throw new Exception("scenario is no exist");
                var info = new ScenarioInfo(Ancestor_);
                info.ID_ = tb.SCENARIO_ID;
                info.Name_ = tb.SCENARIO_NM;
                info.DAO_ = tb;
                info.SourceText_ = tb.SCENARIO_TXT;
                info.parsing();
                info.editor_build();
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Works like get_scenarioList, but the scenario IDs come from history rows for the result
        /// ID instead of set references.
        /// </summary>
        public ObservableCollection<ScenarioInfo> get_scenarioList_result(string result_id)
        {
            var list = new ObservableCollection<ScenarioInfo>();

            // Load referecne
            var tbRef = new clsSCENARIO_GEN_HISTORY_TXT_TB();
            tbRef.SelectSCENARIO_ID_List(result_id);
            foreach (DataRow row in tbRef.Select().Select())
            {
                var tb = new clsSCENARIO_GEN_TXT_TB();
                var tbHistory = clsSCENARIO_GEN_HISTORY_TXT_TB.Create(row);
                
                // The history row's date, ID, name and text are copied onto the scenario DAO
                // before SelectOwn runs.
                tb.REF_DT = tbHistory.REF_DT;
                tb.SCENARIO_ID = tbHistory.SCENARIO_ID;
                tb.SCENARIO_NM = tbHistory.SCENARIO_NM;
                tb.SCENARIO_TXT = tbHistory.SCENARIO_TXT;
                
                // Not exist
                if (tb.SelectOwn() == 0)
                    throw new Exception("scenario is no exist");
                var info = new ScenarioInfo(Ancestor_);
                info.ID_ = tb.SCENARIO_ID;
                info.Name_ = tb.SCENARIO_NM;
                info.DAO_ = tb;
                info.SourceText_ = tb.SCENARIO_TXT;
                info.parsing();
                info.editor_build();
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Delegates to get_scenarioList with a fixed set ID.
        /// </summary>
        public ObservableCollection<ScenarioInfo> get_new_scenarios()
        {
            string setID = "scensetid_n1";
            return get_scenarioList(setID);
        }

        /// <summary>
        /// Copies a stored template scenario under a freshly generated ID that is not in
        /// except_ids. The template row is loaded first and throws if it is absent.
        /// </summary>
        public ScenarioInfo get_new_scenario(List<string> except_ids)
        {
            var tb = new clsSCENARIO_GEN_TXT_TB();
            tb.SCENARIO_ID = "NEWSCENID1"; 
            if (tb.SelectOwn() == 0)
                throw new Exception("scenario is no exist");

            string newScenarioID = InsuranceHedge.IDGenerator.getNewScenarioID(except_ids);
            // The DAO's key is overwritten only after the template text is read, so the loaded
            // text stays the template's while the DAO now carries the new ID.
            tb.SCENARIO_ID = newScenarioID;
            var info = new ScenarioInfo(Ancestor_);
            info.DAO_ = tb;
            info.SourceText_ = tb.SCENARIO_TXT;
            info.parsing();
            // Parsing takes the template's ID, so the new ID is set after it.
            info.ID_ = newScenarioID;
            info.Name_ = newScenarioID;
            info.editor_build();
            return info;
        }

        /// <summary>
        /// Reads the template .xen file from the configured input path and puts the name in place
        /// of every occurrence of the placeholder token before loading. ID, name and base currency
        /// are set after loading, so they override whatever the text held. For example, name "SC1"
        /// and currency "USD" give a scenario with ID_ and Name_ "SC1" and BaseCurrency_ "USD".
        /// </summary>
        public ScenarioInfo get_new_scenario_from_xenfile(string name, string currency)
        {
            var info = new ScenarioInfo(Ancestor_);
            var file = new FileInfo(SystemVariable.ScenarioInputTemplatePath_ + "\\scen_template.xen");
            string scenarioText;
            using (StreamReader sr = new StreamReader(file.FullName))
            {
                scenarioText = sr.ReadToEnd();
            }
            info.load_from_scentext(scenarioText.Replace("TESTSCENTEMPLATEID", name));
            info.ID_ = name;
            info.Name_ = name;
            info.BaseCurrency_ = currency;
            return info;
        }
    }

    public class TimeGridData
    {
        public int No_ { get; set; }
        public double T_ { get; set; }
        public double DT_
        {
            get; set;
        }
        public string RefDateStr_
        {
            get; set;
        }

        public TimeGridData()
        {
        }
    }

    /// <summary>
    /// A single currency entry whose spot source is chosen by CalcType_. It defaults to IRP until
    /// editor_build reads a type from the key map.
    /// </summary>
    public class Currency : Section
    {
        public enum _CalcType { Const, IRP, FxModel };

        private ValueRef constValue_;
        private ValueRef irpSpotValue_;
        private YieldTsCurve domesticCurve_;
        private YieldTsCurve foreignCurve_;
        private ModelValueRef fxModel_;

        public Currency()
        {
            SectionName_ = "CURRENCY";
            CalcType_ = _CalcType.IRP;
            constValue_ = new ValueRef() { Name_ = "CURRENCY_CONST", LabelName_ = "Const" };
            irpSpotValue_ = new ValueRef() { Name_ = "CURRENCY_IRPSPOT", LabelName_ = "Spot" };
            domesticCurve_ = new YieldTsCurve() { Name_ = "CURRENCY_DOMESTIC", LabelName_ = "Domestic" };
            foreignCurve_ = new YieldTsCurve() { Name_ = "CURRENCY_FOREIGN", LabelName_ = "Foreign" };
            fxModel_ = new ModelValueRef() { Name_ = "CURRENCY_FXMODEL" };
        }

        /// <summary>
        /// Expects the given section's own parent to be a ScenarioInfo; the casts throw otherwise.
        /// Each reference is pointed at the scenario's variables or processes section and
        /// refreshed, so it resolves against the current scenario only after this call.
        /// </summary>
        public override void setParent(Section section)
        {
            Parent_ = section;
            var variablesSection = ((ScenarioInfo)section.Parent_).variablesSection();
            var processesSection = ((ScenarioInfo)section.Parent_).processesSection();

            constValue_.VariablesSection_ = variablesSection;
            constValue_.refresh_value_variable();
            irpSpotValue_.VariablesSection_ = variablesSection;
            irpSpotValue_.refresh_value_variable();
            domesticCurve_.VariablesSection_ = variablesSection;
            domesticCurve_.refresh_curve_variable();
            foreignCurve_.VariablesSection_ = variablesSection;
            foreignCurve_.refresh_curve_variable();
            fxModel_.ProcessesSection_ = processesSection;
            fxModel_.refresh_modelvalue_variable();
        }

        public override string ScenID() { return Parent_.ScenID(); }

        public override string ScenName() { return Parent_.ScenName(); }

        public _CalcType CalcType_ { get; set; }
        /// <summary>
        /// The setter discards its value; use set_spot_value to change the spot.
        /// </summary>
        public double Spot_
        {
            get
            {
                // Const returns the constant, IRP returns the IRP spot, and FxModel returns the
                // model's value.
                if (CalcType_ == _CalcType.Const) return constValue_.Value_;
                else if (CalcType_ == _CalcType.IRP) return irpSpotValue_.Value_;
                else return fxModel_.Value_;
            }
            set
            { }
        }

        /// <summary>
        /// The setters below notify only when the reference changes, not when a value inside the
        /// referenced object changes.
        /// </summary>
        public ValueRef ConstValue_
        {
            get { return constValue_; }
            set
            {
                if (constValue_ != value)
                {
                    constValue_ = value;
                    RaisePropertyChanged("ConstValue_");
                }
            }
        }

        public ValueRef IrpSpotValue_
        {
            get { return irpSpotValue_; }
            set
            {
                if (irpSpotValue_ != value)
                {
                    irpSpotValue_ = value;
                    RaisePropertyChanged("IrpSpotValue_");
                }
            }
        }

        public YieldTsCurve DomesticCurve_
        {
            get { return domesticCurve_; }
            set
            {
                if (domesticCurve_ != value)
                {
                    domesticCurve_ = value;
                    RaisePropertyChanged("DomesticCurve_");
                }
            }
        }

        public YieldTsCurve ForeignCurve_
        {
            get { return foreignCurve_; }
            set
            {
                if (foreignCurve_ != value)
                {
                    foreignCurve_ = value;
                    RaisePropertyChanged("ForeignCurve_");
                }
            }
        }

        public ModelValueRef FxModel_
        {
            get { return fxModel_; }
            set
            {
                if (fxModel_ != value)
                {
                    fxModel_ = value;
                    RaisePropertyChanged("FxModel_");
                }
            }
        }

        /// <summary>
        /// Writes the header, name and calculation type, then each child's own block on its own
        /// line. The type is upper-cased, so FxModel is written as FXMODEL.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            var sb = new StringBuilder();

            sb.AppendLine("[CURRENCY]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CURRENCY_CALCTYPE=" + CalcType_.ToString().ToUpper() + ";");

            sb.AppendLine(constValue_.build_contents(buildError));
            sb.AppendLine(irpSpotValue_.build_contents(buildError));
            sb.AppendLine(domesticCurve_.build_contents(buildError));
            sb.AppendLine(foreignCurve_.build_contents(buildError));
            sb.AppendLine(fxModel_.build_contents(buildError));

            return sb.ToString();
        }

        /// <summary>
        /// Reads the NAME and CURRENCY_CALCTYPE keys and then lets each child read its own keys
        /// from the same map.
        /// </summary>
        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            CalcType_ = KeyMap_["CURRENCY_CALCTYPE"].ToEnum<_CalcType>();

            constValue_.editor_build(KeyMap_);
            irpSpotValue_.editor_build(KeyMap_);
            domesticCurve_.editor_build(KeyMap_);
            foreignCurve_.editor_build(KeyMap_);
            fxModel_.editor_build(KeyMap_);
        }

        public override System.Windows.Controls.Control view()
        {
            var view = new CurrencyView();
            view.read_currency(this);
            return view;
        }

        /// <summary>
        /// Writes both the constant and the IRP spot, so Spot_ reflects v under either of those
        /// types. Under FxModel, Spot_ still returns the model value.
        /// </summary>
        public void set_spot_value(double v)
        {
            ConstValue_.Value_ = v;
            IrpSpotValue_.Value_ = v;
        }
    }

    public class ExchangeInfoTag : Tag
    {
        public ExchangeInfoTag()
        {
            TagName_ = "EXCHANGEINFO";
            SectionList_ = new ObservableCollection<Section>();
        }

        /// <summary>
        /// The section name is compared without regard to case. Sections that are not currencies
        /// are kept as UnKnownSection copies instead of being dropped.
        /// </summary>
        protected override Section casting_section(Section section)
        {
            if (section.SectionName_.ToUpper() == "CURRENCY")
            {
                Currency info = new Currency();
                info.copy(section);
                return info;
            }

            var unknownSection = new UnKnownSection();
            unknownSection.copy(section);
            return unknownSection;
        }
    }

    public class ExchangesSection : Section
    {
        public RelayCommand _addCurrencySummaryCommand;

        public AddCurrencySummaryCommand AddCurrencySummaryCommand_ { get; set; }
        /// <summary>
        /// The RelayCommand is created once, on first access. Its lambdas read
        /// AddCurrencySummaryCommand_ on every call, so replacing that property later still takes
        /// effect.
        /// </summary>
        public ICommand AddCurrencySummaryCommand
        {
            get
            {
                return _addCurrencySummaryCommand
                        ?? (_addCurrencySummaryCommand = new RelayCommand(
                                    param => AddCurrencySummaryCommand_.Execute(param),
                                    param => AddCurrencySummaryCommand_.CanExecute(param)));
            }
        }

        public override string ScenID() { return ((ScenarioInfo)Parent_).ID_; }

        public override string ScenName() { return ((ScenarioInfo)Parent_).Name_; }

        /// <summary>
        /// Reads through to the owning ScenarioInfo; assignments are ignored.
        /// </summary>
        public string BaseCurrency_
        {
            get { return ((ScenarioInfo)Parent_).BaseCurrency_; }
            set { }
        }

        /// <summary>
        /// The getter counts the Currency children each time it is read. The setter ignores its
        /// value and only raises the change notification, so ExchangeNum_++ and ExchangeNum_-- just
        /// signal a change.
        /// </summary>
        public int ExchangeNum_
        {
            get { return get_exchanges().Count; }
            set { RaisePropertyChanged("ExchangeNum_"); }
        }

        protected string name_;
        public string Name_
        {
            // Shown with the base currency appended, so a stored "Exchanges" with base "USD" reads
            // as "Exchanges (USD)". The setter stores and compares the raw name without that
            // suffix.
            get { return name_ + " (" + BaseCurrency_ + ")"; }
            set
            {
                if (name_ != value)
                {
                    name_ = value;
                    RaisePropertyChanged("Name_");
                }
            }
        }

        public ExchangesSection()
        {
            SectionName_ = "Exchanges";
            Name_ = "Exchanges";
            Visibility_ = false;
            AddCurrencySummaryCommand_ = new AddCurrencySummaryCommand(this);

            // TryFindResource yields null when the resource is missing, and Image_ is then null.
            Image_ = Application.Current.TryFindResource("processes_section_icon") as BitmapImage;
        }

        /// <summary>
        /// Child blocks are appended between start and end markers. If a child throws, the
        /// exception is wrapped together with the text built so far, which then has no end marker.
        /// </summary>
        public override string build_contents(BuildError buildError)
        {
            var sb = new StringBuilder();
            try
            {
                sb.AppendLine("#EXCHANGEINFO");
                foreach (var section in SectionList_)
                    sb.Append(section.build_contents(buildError));
                sb.AppendLine("#EXCHANGEINFO_END");
                return sb.ToString();
            }
            catch (Exception e)
            {
                throw new BuildContentsException(e) { BuildContents_ = sb.ToString() };
            }
        }

        /// <summary>
        /// Children are built before the count is taken, so ChildCount_ reflects the Currency
        /// sections only.
        /// </summary>
        public override void editor_build()
        {
            foreach (var section in SectionList_)
                section.editor_build();
            ChildCount_ = ExchangeNum_;
        }

        public override System.Windows.Controls.Control view()
        {
            var view = new ExchangesSectionView();
            view.read_exchanges(this);
            return view;
        }

        /// <summary>
        /// Returns a new list on each call; non-Currency sections such as unknown ones are skipped.
        /// </summary>
        public List<Currency> get_exchanges()
        {
            var exchange = from n in sectionList_
                       where n is Currency
                       select (Currency)n;
            return exchange.ToList();
        }

        /// <summary>
        /// A currency matches when a Currency's Name_ equals the enum's name. The base currency
        /// counts only when includeBaseCurrency is set. For example, with base "USD" and no
        /// Currency named USD, USD returns true only with the flag.
        /// </summary>
        public bool has_exchange(InstrumentMx.CurrencyEnum currency, bool includeBaseCurrency = false)
        {
            var exchanges = get_exchanges();

            string currencyStr = currency.ToString();
            foreach(var exchange in exchanges)
                if (exchange.Name_ == currency.ToString()) return true;
            if (includeBaseCurrency && BaseCurrency_ == currencyStr)
                return true;
            return false;
        }

        /// <summary>
        /// The exchange is added before setParent so that it is already in the list when its
        /// references are wired. The counter update then reads the new count: with two currencies
        /// present, ExchangeNum_ reads 3 after the add, and ChildCount_ becomes 3.
        /// </summary>
        public void add_exchange(Currency exchange)
        {
            SectionList_.Add(exchange);
            exchange.setParent(this);
            ExchangeNum_++;
            ChildCount_ = ExchangeNum_;
        }

        /// <summary>
        /// The count is recomputed from the list, so ChildCount_ stays correct even when the
        /// exchange was not in the list.
        /// </summary>
        public void remove_exchange(Currency exchange)
        {
            SectionList_.Remove(exchange);
            ExchangeNum_--;
            ChildCount_ = ExchangeNum_;
        }
    }
}
