/*
 * Produces a plot curve for a Hull-White one-factor model. It sends a JSON command with the
 * model's fitting, alpha and sigma curves to XenNetDLL.Analytic.model_analytic, then turns the
 * returned x_values and y_values arrays into data points on a monthly grid of twelve points per
 * year.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OxyPlot;
using System;
using System.Collections.Generic;

namespace ScenarioGenerator
{
    /// <summary>
    /// HullWhite 1Factor 해석해를 구하는 클래스이다.
    /// HullWhite1F U(x,t)
    /// </summary>
    public class HullWhite1FactorModelUnconditionalExpectation : ProcessModelAnalyticValue
    {
        public HullWhite1FactorModel Model_ { get; set; }

        public HullWhite1FactorModelUnconditionalExpectation ( HullWhite1FactorModel model )
        {
            Model_ = model;
        }

        public override List<DataPoint> get_graph ( double maxYear )
        {
            // Convert.ToInt32 rounds to the nearest integer, with halves going to even. So maxYear
            // 30 gives 360 points, 2.5 gives 2 years and 24 points, and 0 gives an empty list.
            int count = Convert.ToInt32(maxYear) * 12;      // 월수

            // The array is sized before the call, so slots not filled by a failed call keep the
            // default DataPoint value.
            DataPoint[] points = new DataPoint[count];

            try
            {
                var command = new JObject();
                command[ "name" ] = "hw1f_analytic";
                command[ "type" ] = Model_.Model_Type_.ToString();

                // max_year goes out as the unrounded double, while grid_num uses the rounded
                // count.
                command[ "max_year" ] = maxYear;
                command[ "grid_num" ] = count;
                command[ "results" ] = "";

                var modelData = new JObject();
                modelData[ "fitting_curve" ] = Model_.FittingCurve_.ToJObject();
                modelData[ "alpha_curve" ] = Model_.ParameterAlphaCurve_.ToJObject();
                modelData[ "sigma_curve" ] = Model_.ParameterSigmaCurve_.ToJObject();

                command[ "data" ] = modelData;

                JObject apiResult =  XenNetDLL.Analytic.model_analytic(command);
               
                JArray xs = (JArray) apiResult[ "x_values" ];
                JArray ys = (JArray) apiResult[ "y_values" ];
                
                // Exactly count values are read. Shorter result arrays throw here, and the catch
                // below takes over with only part of the array filled.
                for (int i = 0; i < count; i++)
                {
                    points[i] = new DataPoint( (double)xs[i], (double)ys[i]);
                }
            }
            catch (Exception)
            {
                // The error only goes to the output pane and is not rethrown, so the caller still
                // receives a list of count points.
                MainWindow.OutputViewModel_.addOutput("graph build error");
            }
            return new List<DataPoint>(points);
        }
    }
}
