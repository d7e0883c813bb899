/*
 * Turns generic sections of the VARIABLEINFO tag into typed variables: casting_section reads a
 * section's name and type, creates the matching variable and copies the section into it. Sections
 * not named VARIABLE, and types without a branch here, become UnKnownSection copies instead of
 * being rejected.
 */
namespace ScenarioGenerator
{
    using System;
    using System.Collections.ObjectModel;

    public class VariableInfoTag : Tag
    {
        public VariableInfoTag()
        {
            TagName_ = "VARIABLEINFO";
            SectionList_ = new ObservableCollection<Section>();
        }

        protected override Section casting_section(Section section)
        {
            // Section names are compared without regard to case, so "variable" and "VARIABLE" both
            // match.
            if (section.SectionName_.ToUpper() == "VARIABLE")
            {
                string type = section.type().ToUpper();

                // Each branch accepts a fixed upper-case word or the upper-cased enum member name;
                // a type of "value" becomes VALUE and yields a ValueVariable.
                if (type == "VALUE" || type.ToUpper() == Variable._Type.Value.ToString().ToUpper())
                {
                    ValueVariable newVariable = new ValueVariable();
                    newVariable.copy(section);
                    return newVariable;
                }
                else if (type == "YIELDCURVE" || type.ToUpper() == Variable._Type.YieldCurve.ToString().ToUpper())
                {
                    YieldCurveVariable yieldTsVariable = new YieldCurveVariable();
                    yieldTsVariable.copy(section);
                    return yieldTsVariable;
                }
                else if (type == "VOLCURVE" || type.ToUpper() == Variable._Type.VolCurve.ToString().ToUpper())
                {
                    VolCurveVariable volCurveVariable = new VolCurveVariable();
                    volCurveVariable.copy(section);
                    return volCurveVariable;
                }
                else
                {
                    // A VARIABLE section with any other type is kept as unknown rather than
                    // rejected.
                    UnKnownSection unKnownSection = new UnKnownSection();
                    unKnownSection.copy(section);
                    return unKnownSection;
                }
            }
            else
            {
                UnKnownSection unKnownSection = new UnKnownSection();
                unKnownSection.copy(section);
                return unKnownSection;
            }
        }
    }
}
