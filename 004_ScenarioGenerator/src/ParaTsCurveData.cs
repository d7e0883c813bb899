namespace ScenarioGenerator
{
    /// <summary>
    /// One tenor row of a parameter curve (for example the mean reversion of HW1F): Tenor_ is
    /// period text such as "1Y", Rate_ the parameter value. It has the yield curve row's members,
    /// so a parameter curve's grid also shows the rows of a referenced curve.
    /// </summary>
    public class ParaTsCurveData : YieldTsCurveData
    {
    }
}
