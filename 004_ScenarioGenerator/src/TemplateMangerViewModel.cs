/*
 * Declares plain template model classes and a view model that holds one list for each template
 * kind. Only GenerationTemplate and ShockTemplate inherit the name, type and description fields
 * from Template. The other template classes have no members.
 */
using System.Collections.Generic;

namespace ScenarioGenerator
{
    public class CalculationTemplate
    {
        public CalculationTemplate()
        {

        }
    }

    public class CorrelationTemplate
    {
        public CorrelationTemplate()
        {

        }
    }

    /// <summary>
    /// Shared base that gives derived templates a name, a type and a description. It is not used by
    /// the Process, Calculation, Scenario or Correlation templates.
    /// </summary>
    public class Template
    {
        public Template()
        {
        }

        public string Name_ { get; set; }
        public string Type_ { get; set; }
        public string Description_ { get; set; }
    }

    public class GenerationTemplate : Template
    {
        public GenerationTemplate()
        {

        }
    }

    public class ProcessTemplate
    {
        public ProcessTemplate()
        {

        }
    }

    public class ScenarioTemplate
    {
        public ScenarioTemplate()
        {

        }
    }

    public class ShockTemplate : Template
    {
        public ShockTemplate()
        {

        }
    }

    /// <summary>
    /// Holds six independent template lists. Nothing here links them or fills them.
    /// </summary>
    public class TemplateMangerViewModel
    {
        public List<GenerationTemplate> GenerationTemplateList_ { get; set; }
        public List<ProcessTemplate> ProcessTemplateList_ { get; set; }
        public List<CalculationTemplate> CalculationTemplateList_ { get; set; }
        public List<ScenarioTemplate> ScenarioTemplateList_ { get; set; }
        public List<CorrelationTemplate> CorrelationTemplateList_ { get; set; }
        public List<ShockTemplate> ShockTemplateList_ { get; set; }

        /// <summary>
        /// Every list starts empty rather than null, so callers can add to them at once. The public
        /// setters still allow a list to be replaced.
        /// </summary>
        public TemplateMangerViewModel()
        {
            GenerationTemplateList_ = new List<GenerationTemplate>();
            ProcessTemplateList_ = new List<ProcessTemplate>();
            CalculationTemplateList_ = new List<CalculationTemplate>();
            ScenarioTemplateList_ = new List<ScenarioTemplate>();
            CorrelationTemplateList_ = new List<CorrelationTemplate>();
            ShockTemplateList_ = new List<ShockTemplate>();
        }
    }
}
