namespace ScenarioGenerator
{
    /// <summary>
    /// CIR1FExt calibrates the same four parameters as CIR1F; only its view differs.
    /// </summary>
    public class CIR1FExtCalibrationParameterData : CIR1FCalibrationParameterData
    {
        public override System.Windows.Controls.Control view()
        {
            CIR1FExtCalibrationParameterDataView view = new CIR1FExtCalibrationParameterDataView();
            view.read_data(this);
            return view;
        }
    }
}
