using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// Base of the additional calculations a process can carry (CMT, moving-average history,
    /// equity option). The base loads nothing and has no view of its own.
    /// </summary>
    public abstract class AdditionalCalculationItem
    {
        public string ID_ { get; set; }
        public string Name_ { get; set; }

        public virtual void template_load(string id)
        {
            ID_ = id;
        }

        public virtual Control view()
        {
            return new UnKnownSectionView();
        }
    }
}
