namespace ScenarioGenerator
{
    /// <summary>
    /// Serial and parallel generation from the same information, followed by save.
    /// </summary>
    public interface IGenerate
    {
        void generate(GenInfomation geninfo);
        void generate_parallel(GenInfomation geninfo);

        void save();
    }
}
