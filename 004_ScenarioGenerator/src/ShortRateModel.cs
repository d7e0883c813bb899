/*
 * Base for short-rate process models, whose initial_value defaults to 0.0.
 */
namespace ScenarioGenerator
{
    public abstract class ShortRateModel : ProcessModel
    {
        protected ShortRateModel() : base()
        {
        }

        public override double initial_value()
        {
            return 0.0;
        }
    }
}
