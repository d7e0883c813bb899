namespace ScenarioGenerator
{
    /// <summary>
    /// Calibration output as a string, with problems reported through BuildError.
    /// </summary>
    public interface ICalibration
    {
        string calibrate_contents(BuildError buildError);
    }
}
