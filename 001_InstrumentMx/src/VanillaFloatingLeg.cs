/*
 * Describes the floating side of a swap: notional, currency, rate fixing index, gearing, spread
 * and day counter, plus the base coupon list. It also exposes a bindable command that forwards to
 * a separate fixing-index load command. Copy takes every setting and the coupons from another
 * floating leg.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ScenarioGenerator;

namespace InstrumentMx
{

    public class VanillaFloatingLeg : Leg
    {
        private double notional_;
        [JsonProperty(PropertyName = "notional")]
        public double Notional_
        {
            get { return notional_; }
            set
            {
                // Notifies only on a real change, matching FixedLeg, so the swap's notional
                // handler can set it freely.
                if (notional_ != value)
                {
                    notional_ = value;
                    RaisePropertyChanged("Notional_");
                }
            }
        }
        [JsonProperty(PropertyName = "currency")]
        [JsonConverter(typeof(StringEnumConverter))]
        public CurrencyEnum Currency_ { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("leg_type")]
        public LegTypeEnum LegType_ { get; set; }
        [JsonProperty("ir_fixing_index")]
        public IrFixingIndex IrFixingIndex_ { get; set; }
        [JsonProperty("gearing")]
        public double Gearing_ { get; set; }
        [JsonProperty("spread")]
        public double Spread_ { get; set; }
        [JsonProperty("daycounter")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DaycounterEnum Daycounter_ { get; set; }
        [JsonIgnore]
        public FixingIndexLoadCommand FixingIndexLoadCommand_ { get; set; }
        [JsonIgnore]
        public RelayCommand _fixingIndexLoadCommand;

        /// <summary>
        /// Built lazily once. The lambdas read FixingIndexLoadCommand_ at each call, so replacing
        /// that property later still takes effect through the cached relay.
        /// </summary>
        [JsonIgnore]
        public ICommand FixingIndexLoadCommand
        {
            get
            {
                if (_fixingIndexLoadCommand == null)
                {
                    _fixingIndexLoadCommand = new RelayCommand(
                        (param) => this.FixingIndexLoadCommand_.Execute(param),
                        (param) => this.FixingIndexLoadCommand_.CanExecute(param)
                    );
                }

                return _fixingIndexLoadCommand;
            }
        }

        public VanillaFloatingLeg()
        {
            LegType_ = LegTypeEnum.VanillaFloating;
            CashFlowList_ = new ObservableCollection<CashFlow>();
            IrFixingIndex_ = new IrFixingIndex();
            FixingIndexLoadCommand_ = new FixingIndexLoadCommand();
        }

        /// <summary>
        /// The index is copied into this leg's own IrFixingIndex_ object rather than shared. A null
        /// source index leaves it unchanged because IrFixingIndex.Copy returns on a failed cast.
        /// </summary>
        public void Copy(VanillaFloatingLeg source)
        {
            Notional_ = source.Notional_;
            Currency_ = source.Currency_;
            IrFixingIndex_.Copy(source.IrFixingIndex_);
            Gearing_ = source.Gearing_;
            Spread_ = source.Spread_;
            Daycounter_ = source.Daycounter_;
            copy_cashflows(source);
        }
    }
}
