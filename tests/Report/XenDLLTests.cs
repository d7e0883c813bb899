/*
 * Calls the native time grid, curve interpolation and model analytic functions through the
 * XenNetDLL wrappers with JSON requests, and checks each result against values worked out in the
 * test. A static constructor installs a DllImport resolver for the wrapper assembly, so the native
 * library names load the shared libraries found in the test output folder. The expected values
 * follow the plain formulas each case names: calendar months counted over 365 days, piecewise
 * linear values with flat ends, and the Hull-White one-factor unconditional mean.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using XenNetDLL;
using Xunit;

namespace Tests.Report
{
    /// <summary>
    /// 006's native calls, with the requests 004 builds, against the gcc-built XenDLL stand-in
    /// (libXenDLL.so beside the test binaries); expected values are computed here.
    /// </summary>
    public class XenDLLTests
    {
        /// <summary>
        /// A static constructor runs once for the type, which matters because SetDllImportResolver
        /// accepts only one resolver per assembly.
        /// </summary>
        static XenDLLTests()
        {
            // CoreCLR: the DllImport names (XenDLL.dll, C:\xenbin\XenDLL.dll, .\licensegeneratordll.dll)
            // resolve to the stand-ins; Mono uses XenNetDLL.dll.config instead.
            NativeLibrary.SetDllImportResolver(typeof(TimeGrid).Assembly, (name, assembly, path) =>
            {
                string file = name.Contains("XenDLL") ? "libXenDLL.so" : name.Contains("licensegeneratordll") ? "liblicensegeneratordll.so" : null;
                // Any other name gets IntPtr.Zero, which leaves the runtime's default lookup in
                // place.
                return file == null ? IntPtr.Zero : NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, file));
            });
        }

        [Fact]
        public void TimeGrid_Monthly_FromMonthEnd()
        {
            // As GenerationEnviromentTag.General.calculate_timegrid sends it.
            JObject param = new JObject { ["referenceDate"] = "2020-01-31", ["maxYear"] = 2, ["nPerYear"] = 12, ["frequency"] = "Month", ["frequency_day"] = 1, ["frequency_month"] = 1 };
            JObject result = TimeGrid.timegrid_build(new JObject { ["input_parameter"] = param });

            // From 2020-01-31, AddMonths clamps to the month end: step 1 is 2020-02-29, 29 days,
            // so t = 29/365 ≈ 0.0795; two years of months give 25 points, numbered 0 to 24.
            DateTime reference = new DateTime(2020, 1, 31);
            Assert.Equal(25, ((JArray)result["no"]).Count);
            for (int i = 0; i <= 24; i++)
            {
                DateTime date = reference.AddMonths(i);
                double t = (date - reference).Days / 365.0;
                Assert.Equal(i, (int)result["no"][i]);
                Assert.Equal(date.ToString("yyyy-MM-dd"), (string)result["date"][i]);
                Assert.Equal(t, (double)result["t"][i], 12);
                // dt is the gap between consecutive t values, and 0 at the first point.
                Assert.Equal(i == 0 ? 0.0 : t - (reference.AddMonths(i - 1) - reference).Days / 365.0, (double)result["dt"][i], 12);
            }
        }

        [Fact]
        public void CurveInterpolation_Linear_FlatBeyondThePoints()
        {
            // The grid is x = 0, 0.5, ..., 4 (9 points); x = 2 lies between 1 and 3, giving 1150 +
            // (1120 − 1150)(2 − 1)/(3 − 1) = 1135, while x = 0 takes 1100 and x = 3.5 takes 1120
            // from the flat ends.
            double[] xs = { 0.5, 1, 3 }, ys = { 1100, 1150, 1120 };
            // As FxTsCurve.get_graph sends it.
            JObject param = new JObject
            {
                ["ref_date"] = "20200102", ["interpolateID"] = "LINEAR", ["x_values"] = new JArray(xs), ["y_values"] = new JArray(ys),
                ["extrapolate_max_x"] = 4.0, ["extrapolateID"] = "Flat", ["x_grid_num"] = 8, ["x_grid"] = "100"
            };
            JObject result = XenNetDLL.TsCurve.curve_interpolation(new JObject { ["method"] = "interpolation", ["parameter"] = param, ["result"] = new JObject() });

            Assert.Equal(9, ((JArray)result["x_values"]).Count);
            for (int k = 0; k <= 8; k++)
            {
                double x = 0.5 * k;
                // i picks the segment: x below 1 uses points 0 and 1, anything above uses points 1
                // and 2; the flat branches cover the ends.
                int i = x < xs[1] ? 0 : 1;
                double expected = x <= xs[0] ? ys[0] : x >= xs[2] ? ys[2] : ys[i] + (ys[i + 1] - ys[i]) * (x - xs[i]) / (xs[i + 1] - xs[i]);
                Assert.Equal(x, (double)result["x_values"][k], 12);
                Assert.Equal(expected, (double)result["y_values"][k], 9);
            }
        }

        /// <summary>
        /// Takes alternating tenor and value arguments, so Curve("1Y", 0.02, "10Y", 0.04) gives two
        /// points, with linear interpolation and flat extrapolation.
        /// </summary>
        static JObject Curve(params object[] tenorValues)
        {
            JArray values = new JArray();
            for (int i = 0; i < tenorValues.Length; i += 2)
                values.Add(new JObject { ["tenor"] = (string)tenorValues[i], ["value"] = (double)tenorValues[i + 1] });
            return new JObject { ["interpolation"] = "Linear", ["extrapolation"] = "Flat", ["values"] = values };
        }

        [Fact]
        public void ModelAnalytic_HullWhite1F_UnconditionalExpectation()
        {
            double a = 0.1, sigma = 0.01;
            // As HullWhite1FactorModelUnconditionalExpectation.get_graph sends it for 10 years.
            JObject command = new JObject
            {
                ["name"] = "hw1f_analytic", ["type"] = "HullWhite1F", ["max_year"] = 10.0, ["grid_num"] = 120, ["results"] = "",
                ["data"] = new JObject { ["fitting_curve"] = Curve("1Y", 0.02, "10Y", 0.04), ["alpha_curve"] = Curve("1Y", a), ["sigma_curve"] = Curve("1Y", sigma) }
            };
            JObject result = Analytic.model_analytic(command);

            Assert.Equal(120, ((JArray)result["y_values"]).Count);
            // E[r(t)] = f(0,t) + sigma^2 / (2 a^2) (1 - e^{-a t})^2, f(0,t) = d(z(t) t)/dt of the zero curve.
            foreach (int index in new[] { 5, 59, 107 })
            {
                // 120 points over 10 years are monthly, and index i is t = (i + 1)/12, so the
                // first point is one month, not zero; indices 5, 59 and 107 are t = 0.5, 5 and 9.
                double t = (index + 1) / 12.0;
                // For the linear zero curve z(t) = 0.02 + (t − 1) × 0.02/9 between 1Y and 10Y, f =
                // z + t z′; at t = 5 that is 0.02889 + 0.01111 = 0.04, and below one year z is
                // flat, so f = 0.02.
                double forward = t < 1 ? 0.02 : t >= 10 ? 0.04 : 0.02 + (t - 1) * 0.02 / 9 + t * 0.02 / 9;
                // With a = 0.1 and sigma = 0.01 the factor sigma²/(2a²) is 0.005; at t = 0.5 it
                // adds 0.005 × 0.3935² ≈ 0.000774.
                double expected = forward + sigma * sigma / (2 * a * a) * Math.Pow(1 - Math.Exp(-a * t), 2);
                Assert.Equal(t, (double)result["x_values"][index], 12);
                Assert.Equal(expected, (double)result["y_values"][index], 7);
            }
        }
    }
}
