namespace QLNet
{
    /// <summary>
    /// Call, put
    /// </summary>
    public enum OptionType
    {
        /// <summary>
        /// Values are ±1, so a payoff can multiply by the sign, e.g. Put gives -(S - K).
        /// </summary>
        Put = -1,
        Call = 1
    }
}
