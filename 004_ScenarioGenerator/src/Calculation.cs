/*
 * Turns a scenario calculation's settings into a "[CALCULATION]" text block and reads them back
 * from KeyMap_. The settings live in four places: an input argument, a common output argument, a
 * default currency output argument and a list of per-currency output arguments. Each of these
 * walks the public properties of a type parameter by reflection, writing the marked properties as
 * text and restoring them from KeyMap_. base_build_contents writes the header, saves the
 * instrument to a .calc file, appends every argument's block and ends with OUTPUT_TOTAL, the
 * merged list of switched-on outputs with VALUE first. base_editor_build reverses this and
 * rebuilds the per-currency list from the exchanges that have an OUTPUT_ key. Instrument_, the
 * three single argument objects and ExchangesSection_ are not created here and must be set before
 * either call.
 */
using InstrumentMx;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace ScenarioGenerator
{
    public abstract class Calculation : Section
    {
        /// <summary>
        /// Written upper-cased as CALC_TYPE, so Zero_Bond appears as "ZERO_BOND"; the editor_build
        /// overrides in this document parse it back with case ignored.
        /// </summary>
        public enum CalcType { Unknown, Value, ValueX1, ValueX2, ValueX3, Return, Debug, Drift, Sigma, Expectation, UnconditionalExpectation, StdVariation, RandomZ, RandomZ1, RandomZ2, RandomZ3, SpotRate, ForwardRate, DiscountFactor, Zero_Bond, FixedBond, FloatingBond, FxForward, EqForward, VanillaSwap, VanillaEqOption, VanillaEqIndexOption, VanillaEqReturnOption, BarrierEqOption, HistVolatility };
        /// <summary>
        /// Written upper-cased as PARA_TYPE, so Model appears as "MODEL".
        /// </summary>
        public enum _ParaType { Model, Custom };
        /// <summary>
        /// Backing field for TabEnable_; the constructor sets it to true.
        /// </summary>
        protected bool tabEnable_;

        /// <summary>
        /// build_contents&lt;T&gt; turns the properties of T into text, and editor_build&lt;T&gt;
        /// sets them back from a key map. T chooses which type's properties reflection walks, but
        /// the values are read from and written to this object, so this object must be a T or
        /// reflection throws.
        /// </summary>
        public abstract class Argument
        {
            public abstract void editor_build<T>(Dictionary<string, InputKeyValue> KeyMap);
            public abstract string build_contents<T>(BuildError buildError);
        }

        public abstract class InputArgument : Argument
        {
            /// <summary>
            /// Both flags stay true until base_editor_build or editor_build reads them from a key
            /// map.
            /// </summary>
            public InputArgument()
            {
                CONST_MATURITY = true;
                ROLLOVER = true;
            }

            /// <summary>
            /// Reads only the two flags declared on this class; the dictionary indexer throws
            /// KeyNotFoundException if either key is missing.
            /// </summary>
            public void base_editor_build(Dictionary<string, InputKeyValue> KeyMap)
            {
                CONST_MATURITY = KeyMap["CONST_MATURITY"].ToBool();
                ROLLOVER = KeyMap["ROLLOVER"].ToBool();
            }

            /// <summary>
            /// Builds a new InputArgumentView and has it read this argument.
            /// </summary>
            public System.Windows.Controls.Control view()
            {
                var iav = new InputArgumentView();
                iav.read_input_argument(this);
                return iav;
            }

            [InputAttribute(InputKeyValue._Type.Value, typeof(bool))]
            public bool CONST_MATURITY { get; set; }

            [InputAttribute(InputKeyValue._Type.Value, typeof(bool))]
            public bool ROLLOVER { get; set; }

            /// <summary>
            /// Appends one line per property of T that carries InputAttribute, holding whatever
            /// that attribute's GetContents returns for this object. GetProperties includes
            /// inherited public properties, so CONST_MATURITY and ROLLOVER are written for every
            /// subclass.
            /// </summary>
            public override string build_contents<T>(BuildError buildError)
            {
                var properties = typeof(T).GetProperties();
                var sb = new StringBuilder();
                foreach (var property in properties)
                {
                    var attr = (InputAttribute)Attribute.GetCustomAttribute(property, typeof(InputAttribute));
                    if (attr != null)
                    {
                        sb.AppendLine(attr.GetContents(this, property));
                    }
                }

                return sb.ToString();
            }

            /// <summary>
            /// Unlike build_contents, this does not check InputAttribute. It sets every public
            /// property of T whose type is double, string, bool or an enum, looking each one up by
            /// its property name, and a missing key throws KeyNotFoundException. Properties of any
            /// other type are left unchanged.
            /// </summary>
            public override void editor_build<T>(Dictionary<string, InputKeyValue> KeyMap)
            {
                var properties = typeof(T).GetProperties();
                foreach (var property in properties)
                {
                    var type = property.PropertyType;
                    if (type == typeof(double))
                    {
                        property.SetValue(this, KeyMap[property.Name].ToDouble());
                    }
                    else if (type == typeof(string))
                    {
                        // Strings take the stored Value_ as is, with no conversion.
                        property.SetValue(this, KeyMap[property.Name].Value_);
                    }
                    else if (type == typeof(bool))
                    {
                        property.SetValue(this, KeyMap[property.Name].ToBool());
                    }
                    else if (type.IsEnum)
                    {
                        property.SetValue(this, KeyMap[property.Name].ToEnum(type));
                    }
                }
            }

            /// <summary>
            /// Collects the properties of arg_type marked with InputArgumentAttribute, which is a
            /// different marker from the InputAttribute that build_contents and editor_build look
            /// for.
            /// </summary>
            public List<System.Reflection.PropertyInfo> input_property_list(Type arg_type)
            {
                var properties = arg_type.GetProperties();

                var return_list = new List<System.Reflection.PropertyInfo>();

                foreach (var property in properties)
                {
                    var attr = (InputArgumentAttribute)Attribute.GetCustomAttribute(property, typeof(InputArgumentAttribute));
                    if (attr != null)
                    {
                        return_list.Add(property);
                    }
                }

                return return_list;
            }
        }

        public abstract class OutputArgument : Argument
        {
            /// <summary>
            /// Label for the argument; CommonOutputArgument sets it to "Common".
            /// </summary>
            public string Name_ { get; set; }

            /// <summary>
            /// Returns the properties of arg_type marked with OutputArgumentAttribute, such as
            /// VALUE, RETURN and CASHFLOW on CurrencyOutputArgument, whose attributes carry the
            /// labels "Value", "Return" and "CashFlow".
            /// </summary>
            public List<System.Reflection.PropertyInfo> output_property_list(Type arg_type)
            {
                var properties = arg_type.GetProperties();

                var return_list = new List<System.Reflection.PropertyInfo>();

                foreach (var property in properties)
                {
                    var attr = (OutputArgumentAttribute)Attribute.GetCustomAttribute(property, typeof(OutputArgumentAttribute));
                    if (attr != null)
                    {
                        return_list.Add(property);
                    }
                }

                return return_list;
            }

            /// <summary>
            /// Returns the names of the InputAttribute properties of T that are true on this
            /// object; for a new CurrencyOutputArgument that is ["VALUE"]. Every such property must
            /// be a bool, or the cast throws InvalidCastException. base_build_contents merges these
            /// names into OUTPUT_TOTAL.
            /// </summary>
            public List<string> using_output_list<T>()
            {
                List<string> output_list = new List<string>();

                var properties = typeof(T).GetProperties();
                foreach (var property in properties)
                {
                    var attr = (InputAttribute)Attribute.GetCustomAttribute(property, typeof(InputAttribute));
                    if (attr != null)
                    {
                        var is_on = (bool)property.GetValue(this);
                        if (is_on)
                        {
                            output_list.Add(property.Name);
                        }
                    }
                }

                return output_list;
            }
        }

        /// <summary>
        /// Output switches that are not tied to a currency, kept under the single key
        /// OUTPUT_COMMON.
        /// </summary>
        public abstract class CommonOutputArgument : OutputArgument
        {
            public CommonOutputArgument()
            {
                Name_ = "Common";
            }

            /// <summary>
            /// Writes "OUTPUT_COMMON=", then each true InputAttribute property name followed by
            /// "|", and closes with ";". With flags X and Y on, the result is
            /// "OUTPUT_COMMON=X|Y|;"; with none on, it is "OUTPUT_COMMON=;".
            /// </summary>
            public override string build_contents<T>(BuildError buildError)
            {
                var properties = typeof(T).GetProperties();
                var sb = new StringBuilder();
                sb.Append("OUTPUT_COMMON=");
                foreach (var property in properties)
                {
                    var attr = (InputAttribute)Attribute.GetCustomAttribute(property, typeof(InputAttribute));
                    if (attr != null)
                    {
                        var is_on = (bool)property.GetValue(this);
                        if (is_on)
                        {
                            sb.Append(property.Name + "|");
                        }
                    }
                }
                sb.Append(";");

                return sb.ToString();
            }

            /// <summary>
            /// Builds a new OutputArgumentView and has it read this argument.
            /// </summary>
            public System.Windows.Controls.Control view()
            {
                var iav = new OutputArgumentView();
                iav.read_output_argument(this);
                return iav;
            }

            /// <summary>
            /// Each flag is on when the list names it and off otherwise, as build_contents wrote
            /// it. Throws if OUTPUT_COMMON is absent.
            /// </summary>
            public override void editor_build<T>(Dictionary<string, InputKeyValue> KeyMap)
            {
                // Names are matched to properties with Contains, so they must equal the property
                // names exactly.
                var list = KeyMap["OUTPUT_COMMON"].parsingValue_list();
                var properties = typeof(T).GetProperties();

                foreach (var property in properties)
                {
                    if (Attribute.GetCustomAttribute(property, typeof(InputAttribute)) != null)
                    {
                        property.SetValue(this, list.Contains(property.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Output switches for one currency, kept under "OUTPUT_" plus Currency_ upper-cased; a new
        /// instance has only VALUE on.
        /// </summary>
        public abstract class CurrencyOutputArgument : OutputArgument
        {
            /// <summary>
            /// Both build_contents and editor_build build their key from this value, so it must be
            /// set before either is called. base_editor_build stores it upper-cased.
            /// </summary>
            public string Currency_;

            public CurrencyOutputArgument()
            {
                VALUE = true;
                RETURN = false;
                CASHFLOW = false;
            }

            [InputAttribute(InputKeyValue._Type.Value, typeof(bool))]
            [OutputArgumentAttribute("Value")]
            public bool VALUE { get; set; }

            [InputAttribute(InputKeyValue._Type.Value, typeof(bool))]
            [OutputArgumentAttribute("Return")]
            public bool RETURN { get; set; }

            [OutputArgumentAttribute("CashFlow")]
            [InputAttribute(InputKeyValue._Type.Value, typeof(bool))]
            public bool CASHFLOW { get; set; }

            /// <summary>
            /// Uses the same layout as the common line but under a currency key. Currency_ "usd"
            /// with VALUE and CASHFLOW on gives "OUTPUT_USD=VALUE|CASHFLOW|;", with the names in
            /// reflection order.
            /// </summary>
            public override string build_contents<T>(BuildError buildError)
            {
                var properties = typeof(T).GetProperties();
                var sb = new StringBuilder();
                sb.Append("OUTPUT_" + Currency_.ToString().ToUpper() + "=");
                foreach (var property in properties)
                {
                    var attr = (InputAttribute)Attribute.GetCustomAttribute(property, typeof(InputAttribute));
                    if (attr != null)
                    {
                        var is_on = (bool)property.GetValue(this);
                        if (is_on)
                        {
                            sb.Append(property.Name + "|");
                        }
                    }
                }
                sb.Append(";");

                return sb.ToString();
            }

            public override void editor_build<T>(Dictionary<string, InputKeyValue> KeyMap)
            {
                // Same key and flags as build_contents: a flag the line does not name is off.
                var list = KeyMap["OUTPUT_" + Currency_.ToUpper()].parsingValue_list();
                var properties = typeof(T).GetProperties();

                foreach (var property in properties)
                {
                    if (Attribute.GetCustomAttribute(property, typeof(InputAttribute)) != null)
                    {
                        property.SetValue(this, list.Contains(property.Name));
                    }
                }
            }
            /// <summary>
            /// Builds a new CurrencyOutputArgumentView and has it read this argument.
            /// </summary>
            public System.Windows.Controls.Control view()
            {
                var iav = new CurrencyOutputArgumentView();
                iav.read_output_argument(this);
                return iav;
            }
        }

        public _ParaType ParaType_ { get; set; }
        public ModelCategoryEnum ModelCategory_ { get; set; }
        /// <summary>
        /// Supplies the exchanges whose OUTPUT_ keys base_editor_build looks for.
        /// </summary>
        public ExchangesSection ExchangesSection_ { get; set; }

        /// <summary>
        /// Raises a change notification only when the value actually changes, so assigning the
        /// current value raises nothing.
        /// </summary>
        public bool TabEnable_
        {
            get { return tabEnable_; }
            set
            {
                if (tabEnable_ != value)
                {
                    tabEnable_ = value;
                    RaisePropertyChanged("TabEnable_");
                }
            }
        }


        public string CalculationName_ { get; set; }


        //calc 별
        public ObservableCollection<InstrumentMx.Instrument> CalculationUserDataList_ { get; set; }
        /// <summary>
        /// The instrument named in INSTRUMENT_REFNAME. base_build_contents saves it and
        /// base_editor_build loads it by that name, so it must be non-null for both.
        /// </summary>
        public InstrumentMx.Instrument Instrument_ { get; set; }
        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<Template> TemplateList_ { get; set; }
        /// <summary>
        /// This class does not create InputArgument_, CommonOuputArgument_ or
        /// DefaultCurrencyOuputArgument_. Both base_ helpers dereference all three.
        /// </summary>
        public InputArgument InputArgument_ { get; set; }
        public CommonOutputArgument CommonOuputArgument_ { get; set; }
        public CurrencyOutputArgument DefaultCurrencyOuputArgument_ { get; set; }
        /// <summary>
        /// Extra currency outputs beyond the default one. base_editor_build clears and refills this
        /// list, and add_currency_output and remove_currency_output edit it. Being observable, it
        /// notifies bound views of each change.
        /// </summary>
        public ObservableCollection<CurrencyOutputArgument> CurrencyOuputArgumentList_ { get; set; }

        /// <summary>
        /// Returns the enum name as declared, such as "Zero_Bond", not upper-cased like the
        /// CALC_TYPE line.
        /// </summary>
        public string Calc_TypeStr_
        {
            get { return calc_Type_.ToString(); }
            set { }
        }
        /// <summary>
        /// Raises a change notification only on an actual change.
        /// </summary>
        public CalcType Calc_Type_
        {
            get { return calc_Type_; }
            set
            {
                if (calc_Type_ != value)
                {
                    calc_Type_ = value;
                    RaisePropertyChanged("Calc_Type_");
                }
            }
        }

        /// <summary>
        /// Backing field for Calc_Type_; the build methods read it directly.
        /// </summary>
        protected CalcType calc_Type_;

        /// <summary>
        /// Both identifiers come from the parent section, so Parent_ must be set.
        /// </summary>
        public override string ScenID()
        {
            return Parent_.ScenID();
        }

        public override string ScenName()
        {
            return Parent_.ScenName();
        }

        /// <summary>
        /// Runs read_input on the template's Contents_ and then editor_build; the editor_build
        /// overrides in this document take their values from KeyMap_.
        /// </summary>
        public virtual void build_template_model(Template template)
        {
            read_input(template.Contents_);
            editor_build();
        }
        public Calculation()
        {
            // Assigned to the field rather than the property, so no change notification is raised
            // during construction.
            tabEnable_ = true;
            TemplateList_ = new ObservableCollection<Template>();
            CalculationUserDataList_ = new ObservableCollection<InstrumentMx.Instrument>();
            CurrencyOuputArgumentList_ = new ObservableCollection<CurrencyOutputArgument>();
        }

        /// <summary>
        /// Produces the whole block: six header lines, then the input block, the default currency
        /// line, the common line, one line per listed currency, and finally OUTPUT_TOTAL. For
        /// example, calc_Type_ Value writes "CALC_TYPE=VALUE;". Input_T, Currency_T and Common_T
        /// choose which properties each argument's reflection walks.
        /// </summary>
        public string base_build_contents<Input_T, Common_T, Currency_T>(BuildError buildError)
            where Input_T : Calculation.InputArgument
            where Currency_T : CurrencyOutputArgument, new()
        {
            var sb = new StringBuilder();
            sb.AppendLine("[CALCULATION]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("CALC_TYPE=" + calc_Type_.ToString().ToUpper() + ";");
            sb.AppendLine("PARA_TYPE=" + ParaType_.ToString().ToUpper() + ";");
            sb.AppendLine("MODEL_CATEGORY=" + ModelCategory_.ToString().ToUpper() + ";");
            sb.AppendLine("INSTRUMENT_REFNAME=" + Instrument_.Name_.ToUpper() + ";");

            // The save runs while the text is being built, so every build writes the .calc file as
            // a side effect.
            Instrument_save();

            // Collects the names of the switched-on outputs from every argument for OUTPUT_TOTAL.
            var output_list = new List<string>();
            sb.AppendLine(InputArgument_.build_contents<Input_T>(buildError));
            sb.AppendLine(DefaultCurrencyOuputArgument_.build_contents<Currency_T>(buildError));
            sb.AppendLine(CommonOuputArgument_.build_contents<Common_T>(buildError));
            output_list.AddRange(CommonOuputArgument_.using_output_list<Common_T>());
            output_list.AddRange(DefaultCurrencyOuputArgument_.using_output_list<Currency_T>());

            foreach (var curr_output in CurrencyOuputArgumentList_)
            {
                sb.AppendLine(curr_output.build_contents<Currency_T>(buildError));
                output_list.AddRange(curr_output.using_output_list<Currency_T>());
            }
            // Distinct keeps the first occurrence of each name. VALUE is then moved to the front,
            // or added there if no argument had it on. For example, common [X], default currency
            // [VALUE, RETURN] and one list entry [VALUE, CASHFLOW] give [X, VALUE, RETURN,
            // CASHFLOW] and then [VALUE, X, RETURN, CASHFLOW].
            output_list = output_list.Distinct().ToList();
            output_list.Remove("VALUE");
            output_list.Insert(0, "VALUE");
            sb.AppendLine("OUTPUT_TOTAL=" + InputKeyValue.MakeListStr(output_list) + ";");

            return sb.ToString();
        }

        /// <summary>
        /// Reads a block in the layout base_build_contents writes; each header key it looks up must
        /// be present in KeyMap_.
        /// </summary>
        public void base_editor_build<Input_T, Common_T, Currency_T>()
            where Input_T : Calculation.InputArgument
            where Currency_T : CurrencyOutputArgument, new()
        {
            Name_ = KeyMap_["NAME"].Value_;
            Calc_Type_ = KeyMap_["CALC_TYPE"].ToEnum<Calculation.CalcType>();
            ParaType_ = KeyMap_["PARA_TYPE"].ToEnum<Calculation._ParaType>();
            ModelCategory_ = KeyMap_["MODEL_CATEGORY"].ToEnum<ModelCategoryEnum>();

            // INSTRUMENT_REFNAME was written upper-cased, so the load receives the upper-cased
            // name.
            Instrument_.load(KeyMap_["INSTRUMENT_REFNAME"].Value_);

            // InputArgument_ must be an Input_T; otherwise the as-cast gives null and the next
            // call throws NullReferenceException.
            var real_input_argument = this.InputArgument_ as Input_T;
            real_input_argument.base_editor_build(KeyMap_);
            // This pass sets every double, string, bool and enum property of Input_T by name,
            // which includes CONST_MATURITY and ROLLOVER a second time.
            InputArgument_.editor_build<Input_T>(KeyMap_);
            CommonOuputArgument_.editor_build<Common_T>(KeyMap_);
            // The default argument finds its OUTPUT_ key through its own existing Currency_.
            DefaultCurrencyOuputArgument_.editor_build<Currency_T>(KeyMap_);

            // The list is rebuilt only for exchanges that have an OUTPUT_ key, each entry with
            // the flags of its line.
            CurrencyOuputArgumentList_.Clear();
            // An OUTPUT_ line for a currency that is not among these exchanges is not restored.
            var excgList = ExchangesSection_.get_exchanges();
            foreach (var excg in excgList)
            {
                if (KeyMap_.ContainsKey("OUTPUT_" + excg.Name_.ToUpper()))
                {
                    // Currency_ is set before editor_build because editor_build builds the key
                    // from it.
                    var real_arg = new Currency_T();
                    real_arg.Currency_ = excg.Name_.ToUpper();
                    real_arg.editor_build<Currency_T>(KeyMap_);
                    CurrencyOuputArgumentList_.Add(real_arg);
                }
            }
        }
        public void load_templates()
        {

        }
        public bool IsEditable_ { get; set; }
        /// <summary>
        /// Clears the list first, so afterwards it holds only what the loader puts there for
        /// Instrument_'s InstType_.
        /// </summary>
        public void load_userdata_calculation()
        {
            CalculationUserDataList_.Clear();
            InstrumentMx.SystemSettings.Loader_.load_type(CalculationUserDataList_, Instrument_.InstType_);
        }
        /// <summary>
        /// Saves the instrument, then writes its JSON to CalculationPath_\Name_.calc. WriteAllText
        /// replaces any file of that name, and Name_ must be usable as a file name.
        /// </summary>
        protected void Instrument_save()
        {
            Instrument_.save();

            var json = Instrument_.build_json();
            System.IO.File.WriteAllText(SystemVariable.CalculationPath_ + "\\"
                + Name_ + ".calc", json.ToString());
        }
        /// <summary>
        /// Loads by name into the existing Instrument_ object, so Instrument_ must already exist.
        /// </summary>
        protected void Instrument_load(string instrument_name)
        {
            Instrument_.load(instrument_name);
        }
        /// <summary>
        /// Each subclass returns a new currency output argument of its own type, for example to
        /// pass to add_currency_output.
        /// </summary>
        abstract public Calculation.CurrencyOutputArgument new_currency_output_arg();
        public void add_currency_output(CurrencyOutputArgument output_arg)
        {
            CurrencyOuputArgumentList_.Add(output_arg);
        }
        /// <summary>
        /// Collection Remove drops the first entry equal to output_arg and does nothing if there is
        /// none.
        /// </summary>
        public void remove_currency_output<T>(CurrencyOutputArgument output_arg)
        {
            CurrencyOuputArgumentList_.Remove(output_arg);
        }
        /// <summary>
        /// Compares each Currency_ exactly and case-sensitively. Entries restored by
        /// base_editor_build hold upper-case codes, so "usd" does not match "USD".
        /// </summary>
        public bool has_currency(string currency)
        {
            foreach (var arg in CurrencyOuputArgumentList_)
            {
                if (arg.Currency_.ToString() == currency)
                {
                    return true;
                }
            }
            return false;
        }
        abstract public System.Windows.Controls.Control new_view();
        abstract public void load_from_json(Newtonsoft.Json.Linq.JObject json);
        /// <summary>
        /// Builds a new CalculationOutPutView that reads this calculation.
        /// </summary>
        public System.Windows.Controls.Control output_view()
        {
            var view = new CalculationOutPutView();
            view.read_output(this);
            return view;
        }
        /// <summary>
        /// Builds a new CalculationHeaderInformationView that reads this calculation.
        /// </summary>
        public System.Windows.Controls.Control info_view()
        {
            var view = new CalculationHeaderInformationView();
            view.read_calc(this);
            return view;
        }
        /// <summary>
        /// Returns the base currency first, then each exchange name as stored (not upper-cased),
        /// with no duplicate removal. The exchanges come from the ScenarioInfo, not from
        /// ExchangesSection_. Parent_.Parent_ must be a ScenarioInfo, or the as-cast gives null and
        /// the next line throws.
        /// </summary>
        public List<string> available_currency()
        {
            var scenInfo = this.Parent_.Parent_ as ScenarioInfo;
            var list = new List<string>();
            list.Add(scenInfo.BaseCurrency_);
            foreach (var excg in scenInfo.exchangesSection().get_exchanges())
            {
                list.Add(excg.Name_);
            }

            return list;
        }

        /// <summary>
        /// Text for one calculation type; build_template_model passes its Contents_ to read_input.
        /// </summary>
        public class Template
        {
            public Calculation.CalcType CalcType_ { get; set; }
            public string Contents_ { get; set; }
            public Template(Calculation.CalcType calcType)
            {
                CalcType_ = calcType;
            }

            public void load(string template)
            {

            }
        }
    }
}
