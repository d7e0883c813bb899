using InstrumentMx;

namespace ScenarioGenerator
{
    /// <summary>
    /// Program-wide options read by the dialogs and the parallel generate. The thread count is the
    /// one the settings dialog keeps (options.json).
    /// </summary>
    public static class OptionVariable
    {
        public static int ThreadNumForParallel_
        {
            get { return ScenarioGeneratorViewModel.SettingViewModel_.GeneralOptionCategory_.ThreadNumForParallel_; }
        }

        public static CurrencyEnum DefaultCurrency_ { get; set; } = CurrencyEnum.KRW;
    }
}
