namespace ScenarioGenerator
{
    /// <summary>
    /// A GBM process read from a scenario file as MODEL_TYPE=HYBRIDGBM. It has the GBM inputs and
    /// is written back under its own model type.
    /// </summary>
    public class HybridGBMModel : GBMViewModel
    {
        public HybridGBMModel() : base()
        {
            BuiltInName_ = "HybridGBM";
            SectionName_ = "HybridGBM";
            ProcessModelName_ = "Hybrid Geometric Brownian Model";
            Model_Type_ = ModelType.HybridGBM;
        }
    }
}
