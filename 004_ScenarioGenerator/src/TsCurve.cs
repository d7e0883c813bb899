/*
 * Abstract base for named term-structure curves that can be edited, drawn as a line graph, filled
 * from market data and written as JSON. The constructor links a ParameterLineGraph back to the
 * curve and creates a market-data load command. Derived classes supply the view, build output,
 * graph points and JSON. make_new_data proposes the next tenor point from the existing ones.
 */
using Newtonsoft.Json.Linq;
using OxyPlot;
using QLNet;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace ScenarioGenerator
{
    public abstract class TsCurve : IModifyTsData, ILineGraphView, ISetMarketData, IJObject
    {
        #region Event
        public event EventHandler CurveDataChanged;
        public void RaiseCurveDataChanged() { CurveDataChanged?.Invoke(this, EventArgs.Empty); }
        #endregion

        public TsCurve()
        {
            // The graph takes the name and label values held at construction time; later name
            // changes reach it only through the Name_ setter.
            ParameterLineGraph_ = new ParameterLineGraph()
            {
                Name_ = Name_,
                LabelName_ = labelName_,
                ILineGraphView_ = this
            };

            MarketDataLoadCommand_ = new MarketDataLoadCommand(this, InsuranceHedge.MarketDataViewModel.Type.Curve);
        }

        public RelayCommand _marketDataLoadCommand;
        public MarketDataLoadCommand MarketDataLoadCommand_ { get; set; }
        /// <summary>
        /// Created on first access. The lambdas read MarketDataLoadCommand_ at call time, so
        /// assigning a new MarketDataLoadCommand_ later still takes effect.
        /// </summary>
        public ICommand MarketDataLoadCommand => _marketDataLoadCommand ?? (_marketDataLoadCommand = new RelayCommand(param => MarketDataLoadCommand_.Execute(param), param => MarketDataLoadCommand_.CanExecute(param)));

        protected string name_;
        public string Name_
        {
            get => name_;
            set
            {
                // Keeps the line graph's name in step with the curve's, while LabelName_ has no
                // such link.
                if (name_ != value)
                {
                    ParameterLineGraph_.Name_ = value;
                    name_ = value;
                }
            }
        }

        private string labelName_;
        public string LabelName_
        {
            get
            {
                // An empty or null label falls back to Name_.
                if (labelName_ == "" || labelName_ == null)
                    return Name_;

                return labelName_;
            }
            set
            {
                if (labelName_ != value)
                {
                    labelName_ = value;
                }
            }
        }

        private double labelWidth_;
        public double LabelWidth_
        {
            get => labelWidth_;
            set { if (labelWidth_ != value) labelWidth_ = value; }
        }

        public ParameterLineGraph ParameterLineGraph_ { get; set; }

        public abstract System.Windows.Controls.Control view();
        public abstract void editor_build(Dictionary<string, InputKeyValue> KeyMap);
        public abstract string build_contents(BuildError buildError);
        public abstract object get_new_data();
        public abstract List<DataPoint> get_graph(double maxYear);


        /// <summary>
        /// With no points the result is "1M" at 0.03. With one point its tenor is doubled, so "3M"
        /// gives "6M". Otherwise the last step is repeated: "6M","1Y" gives a 6M step and "18M". In
        /// both non-empty cases the value repeats the last point's value.
        /// </summary>
        public KeyValuePair<string, double> make_new_data(List<KeyValuePair<string, double>> data)
        {
            Period a;
            Period b;
            Period c;

            if (data.Count == 0)
                return new KeyValuePair<string, double>("1M", 0.03);

            else if (data.Count == 1)
            {
                KeyValuePair<string, double> old = data[0];

                a = new Period(old.Key);

                c = a + a;
                return new KeyValuePair<string, double>(c.units() == TimeUnit.Months ? c.length() + "M" : c.ToShortString(), data[0].Value);
            }
            else
            {
                KeyValuePair<string, double> old = data[data.Count - 2];
                a = new Period(old.Key);

                KeyValuePair<string, double> old1 = data[data.Count - 1];
                b = new Period(old1.Key);

                c = b + (b - a);

                // A month count is written as months ("18M"), since the short form of mixed units
                // ("1Y6M") does not read back.
                string tenor = c.units() == TimeUnit.Months ? c.length() + "M" : c.ToShortString();
                return new KeyValuePair<string, double>(tenor, data[data.Count - 1].Value);
            }
        }

        public abstract void setMarketData(object data);

        public abstract JObject ToJObject();
    }
}
