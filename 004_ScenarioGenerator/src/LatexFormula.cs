/*
 * Holds LaTeX formula strings for stochastic process models, grouped into one nested class per
 * model with one static property per calculation kind. Inside each formula, a \color{...} group
 * marks the term that the calculation refers to. GetExpression takes a model type and a
 * calculation type, but every branch of its switch leaves the result untouched, so it returns the
 * text "not implemented" for all inputs. The nested classes keep no state and need no call order:
 * each property is a getter that returns a fixed verbatim literal, so backslashes stay as LaTeX
 * commands.
 */
namespace ScenarioGenerator
{
    /// <summary>
    /// Exposes only static members and nested types, so callers read formulas without creating an
    /// instance.
    /// </summary>
    public class LatexFormula
    {
        /// <summary>
        /// Both arguments are accepted, but only modelType is switched on in this body; calcType is
        /// not read.
        /// </summary>
        public static string GetExpression(ProcessModel.ModelType modelType, Calculation.CalcType calcType)
        {
            // This starting value is also the only value the method can return as written.
            var ret = "not implemented";
            // Each listed model case breaks without assigning, and unlisted values fall out of the
            // switch, so ret keeps its initial value in every case.
            switch (modelType)
            {
                case ProcessModel.ModelType.HullWhite1F: break;
                case ProcessModel.ModelType.BK1F: break;
                case ProcessModel.ModelType.HullWhite2F: break;
                case ProcessModel.ModelType.G2: break;
                case ProcessModel.ModelType.G2Ext: break;
                case ProcessModel.ModelType.ExpVasicek1F: break;
                case ProcessModel.ModelType.Vasicek1F: break;
                case ProcessModel.ModelType.CIR1F: break;
                case ProcessModel.ModelType.CIR1FExt: break;
                case ProcessModel.ModelType.HybridGBM: break;
                case ProcessModel.ModelType.GBM: break;
                case ProcessModel.ModelType.GBM_Const: break;
                case ProcessModel.ModelType.GBM_LocalVol: break;
                case ProcessModel.ModelType.CEV: break;
                case ProcessModel.ModelType.CEV_Const: break;
                case ProcessModel.ModelType.CEV_LocalVol: break;
                case ProcessModel.ModelType.GarmanKohlhagen: break;
                case ProcessModel.ModelType.Heston: break;
                case ProcessModel.ModelType.CryptoCurrency: break;
            }

            return ret;

        }
        /// <summary>
        /// Formulas for geometric Brownian motion with drift μ(t), d(t) and volatility σ(t), all
        /// written as functions of time.
        /// </summary>
        public class GBM
        {
            /// <summary>
            /// Red marks the whole coefficient of t, μ(t) − d(t) − σ(t)²/2, which is the drift of
            /// log S_t.
            /// </summary>
            public static string Drift => @"S_t=S_0exp({\color{red} (\mu(t)-d(t)-\frac{\sigma(t) ^2}{2})}t+\sigma(t)W_t)";
            /// <summary>
            /// Sigma and Expectation return the same text as Drift, so they also highlight the
            /// drift coefficient. StdVariation is the property that puts σ(t) alone in red.
            /// </summary>
            public static string Sigma => @"S_t=S_0exp({\color{red} (\mu(t)-d(t)-\frac{\sigma(t) ^2}{2})}t+\sigma(t)W_t)";
            public static string Expectation => @"S_t=S_0exp({\color{red} (\mu(t)-d(t)-\frac{\sigma(t) ^2}{2})}t+\sigma(t)W_t)";
            public static string StdVariation => @"S_t=S_0exp((\mu(t)-d(t)-\frac{\sigma(t) ^2}{2})t+{\color{red} \sigma(t)}W_t)";
            /// <summary>
            /// Highlights the Brownian term W_t in blue, while the other GBM properties use red.
            /// </summary>
            public static string RandomZ => @"S_t=S_0exp( (\mu(t)-d(t)-\frac{\sigma(t) ^2}{2})t+\sigma(t) {\color{Blue} W_t})";

            /// <summary>
            /// Every CalcType case breaks, and unlisted values skip the switch, so the result is
            /// "not implemented" for any input; none of the properties above is returned here.
            /// </summary>
            public static string GetExpression(Calculation.CalcType calcType)
            {
                switch (calcType)
                {
                    case Calculation.CalcType.Unknown: break;
                    case Calculation.CalcType.Value: break;
                    case Calculation.CalcType.ValueX1: break;
                    case Calculation.CalcType.ValueX2: break;
                    case Calculation.CalcType.ValueX3: break;
                    case Calculation.CalcType.Return: break;
                    case Calculation.CalcType.Debug: break;
                    case Calculation.CalcType.Drift: break;
                    case Calculation.CalcType.Sigma: break;
                    case Calculation.CalcType.Expectation: break;
                    case Calculation.CalcType.UnconditionalExpectation: break;
                    case Calculation.CalcType.StdVariation: break;
                    case Calculation.CalcType.RandomZ: break;
                    case Calculation.CalcType.RandomZ1: break;
                    case Calculation.CalcType.RandomZ2: break;
                    case Calculation.CalcType.RandomZ3: break;
                    case Calculation.CalcType.SpotRate: break;
                    case Calculation.CalcType.ForwardRate: break;
                    case Calculation.CalcType.DiscountFactor: break;
                    case Calculation.CalcType.Zero_Bond: break;
                    case Calculation.CalcType.FixedBond: break;
                    case Calculation.CalcType.FloatingBond: break;
                    case Calculation.CalcType.FxForward: break;
                    case Calculation.CalcType.EqForward: break;
                    case Calculation.CalcType.VanillaSwap: break;
                    case Calculation.CalcType.VanillaEqOption: break;
                    case Calculation.CalcType.VanillaEqIndexOption: break;
                    case Calculation.CalcType.VanillaEqReturnOption: break;
                    case Calculation.CalcType.BarrierEqOption: break;
                    case Calculation.CalcType.HistVolatility: break;
                }

                return "not implemented";
            }
        }


        /// <summary>
        /// Constant-parameter version in which μ, d and σ carry no time argument; Drift, Sigma and
        /// RandomZ use blue highlights.
        /// </summary>
        public class GBMConst
        {
            /// <summary>
            /// Expectation and StdVariation hold the same quadratic-equation text with its 2·x term
            /// in red. The same pair recurs unchanged in every rate-model class below.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            /// <summary>
            /// Blue covers the coefficient μ − d − σ²/2. Sigma highlights σ alone, and RandomZ
            /// highlights W_t.
            /// </summary>
            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        /// <summary>
        /// Heston formulas: the price path uses ν_t where GBM uses σ(t). Every property except
        /// Drift adds a second line, after a LaTeX \\ break, for the variance dynamics κ(θ − ν_t)dt
        /// + ξ√ν_t dW_t^ν, which are driven by their own Brownian term.
        /// </summary>
        public class Heston
        {
            /// <summary>
            /// Drift is the only property here without the variance line, and it reds the
            /// coefficient μ(t) − d(t) − ν_t²/2.
            /// </summary>
            public static string Drift => @"S_t=S_0exp({\color{red} (\mu(t)-d(t)-\frac{\nu_t^2}{2})}t+\nu_tW_t)";
            /// <summary>
            /// Sigma writes its second line as the differential dν_t, while ValueX1, ValueX2,
            /// RandomZ and RandomZ2 write ν_t = ν_0 + … instead.
            /// </summary>
            public static string Sigma => @"S_t=S_0exp( (\mu(t)-d(t)-\frac{\nu_t^2}{2})t+{\color{red}\nu_t}W_t) \\ d\nu_t=\kappa(\theta-\nu_t)dt+\xi \sqrt{\nu_t}dW_t^\nu";
            /// <summary>
            /// ValueX1 reds the price S_t on the first line, and ValueX2 reds the variance ν_t on
            /// the second.
            /// </summary>
            public static string ValueX1 => @"{\color{red}S_t}=S_0exp( (\mu(t)-d(t)-\frac{\nu_t^2}{2})t+\nu_t W_t) \\ \nu_t=\nu_0 + \kappa(\theta-\nu_t)dt+\xi \sqrt{\nu_t}dW_t^\nu";
            public static string ValueX2 => @"S_t=S_0exp( (\mu(t)-d(t)-\frac{\nu_t^2}{2})t+\nu_t W_t) \\ {\color{red}\nu_t}=\nu_0 + \kappa(\theta-\nu_t)dt+\xi \sqrt{\nu_t}dW_t^\nu";
            /// <summary>
            /// RandomZ reds the price shock W_t, and RandomZ2 reds the variance shock dW_t^ν, one
            /// for each random driver in the two lines.
            /// </summary>
            public static string RandomZ => @"S_t=S_0exp( (\mu(t)-d(t)-\frac{\nu_t^2}{2})t+\nu_t {\color{red}W_t}) \\ \nu_t=\nu_0 + \kappa(\theta-\nu_t)dt+\xi \sqrt{\nu_t}dW_t^\nu";
            public static string RandomZ2 => @"S_t=S_0exp( (\mu(t)-d(t)-\frac{\nu_t^2}{2})t+\nu_t W_t) \\ \nu_t=\nu_0 + \kappa(\theta-\nu_t)dt+\xi \sqrt{\nu_t} {\color{red}dW_t^\nu}";
        }

        // 1-Factor Hull White Interest Rate Model
        public class HullWhite1F
        {
            /// <summary>
            /// This class, Vasicek1F, CIR1F, BK1F, CIRExt1F, ExpVasicek1F and GK all hold the same
            /// six strings: the GBMConst set plus ForwardRate.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            /// <summary>
            /// Drift, Sigma and RandomZ repeat the GBMConst text character for character, including
            /// the leading space in RandomZ.
            /// </summary>
            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            /// <summary>
            /// ForwardRate is exactly the RandomZ text, so it also highlights W_t in blue.
            /// </summary>
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        // Vasicek
        public class Vasicek1F
        {
            /// <summary>
            /// The same six literals as HullWhite1F. Each class holds its own copies, so editing
            /// one class changes no other.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        // CIR
        public class CIR1F
        {
            /// <summary>
            /// Expectation through ForwardRate match the HullWhite1F strings exactly.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        // bk1d
        public class BK1F
        {
            /// <summary>
            /// The same six strings as HullWhite1F, with ForwardRate again equal to RandomZ.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        // CIRExt
        public class CIRExt1F
        {
            /// <summary>
            /// The same six strings as HullWhite1F; ForwardRate again highlights W_t.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        // ExpVasicek
        public class ExpVasicek1F
        {
            /// <summary>
            /// The same six strings as HullWhite1F.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
        }

        // gk1D
        public class GK
        {
            /// <summary>
            /// The same six strings as HullWhite1F; the blank line after ForwardRate closes the
            /// last nested class.
            /// </summary>
            public static string Expectation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";
            public static string StdVariation => @"\left(x^2 + {\color{red} 2 \cdot x} + 2\right) = 0";

            public static string Drift => @"S_t=S_0exp({\color{Blue} (\mu-d-\frac{\sigma ^2}{2})}t+\sigma W_t)";
            public static string Sigma => @"S_t=S_0exp((\mu-d-\frac{\sigma ^2}{2})t+{\color{Blue} \sigma}W_t)";
            public static string RandomZ => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";
            public static string ForwardRate => @" S_t=S_0exp( (\mu-d-\frac{\sigma ^2}{2})t+\sigma {\color{Blue} W_t})";

        }
    }
}
