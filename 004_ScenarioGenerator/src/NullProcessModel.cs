/*
 * Process model named "NONE" that ignores templates and parameters, starts at zero and returns a
 * new NullModelParameter.
 */
namespace ScenarioGenerator
{
    public class NullProcessModel : ProcessModel
    {
        public NullProcessModel() => Name_ = "NONE" ;

        public override void load_json_template() { }
        public override void setParameter(ModelParameter parameter) { }
        public override void setParameter(CalibrationParameterData parameter) { }
        public override double initial_value() => 0;
        public override ModelParameter get_parameter() => new NullModelParameter();
    }
}
