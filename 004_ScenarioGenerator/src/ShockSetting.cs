/*
 * Holds a shock direction and type, by default an upward process shock on the underlying.
 */
namespace ScenarioGenerator
{
    public class ShockSetting
    {
        public ShockDirection ShockDirection_;
        public ShockType ShockType_;

        public ShockSetting()
        {
            ShockDirection_ = ShockDirection.Up;
            ShockType_ = ShockType.ProcessShockUnderlying;
        }
    }
}
