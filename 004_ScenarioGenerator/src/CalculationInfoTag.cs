/*
 * Turns a tag's text into a list of typed calculation sections. read_input passes the text to
 * get_section, which cuts it at each "[name]" header and lets a new Section parse the body. It
 * then hands that Section to casting_section, which a subclass overrides to return a concrete
 * Section type. read_input puts the results into a new SectionList_ and runs one
 * SectionKeyDefinitionCheck over each section. CalculationInfoTag is that subclass for
 * CALCULATIONINFO text: it maps a section's upper-cased type to a Calculation class, and any type
 * it does not list becomes UnKnownSection.
 */
using QLNet;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Documents;

namespace ScenarioGenerator
{
    public abstract class Tag
    {
        #region Data

        public string TagName_
        {
            get;
            set;
        }

        /// <summary>
        /// Each read_input replaces this with a new collection rather than clearing it, so code
        /// holding the old instance keeps the old sections.
        /// </summary>
        public ObservableCollection<Section> SectionList_
        {
            get;
            set;
        }
        
        #endregion

        #region Build
        public string build_contents()
        {
            StringBuilder sb = new StringBuilder();

            return sb.ToString();
        }

        #endregion

        #region Read

        /// <summary>
        /// An empty string only adds a warning and goes on. get_section finds no "[" and returns no
        /// sections, so SectionList_ ends up empty.
        /// </summary>
        public virtual void read_input(string infoStr)
        {
            if (infoStr == "")
                MainWindow.OutputViewModel_.addWarning(TagName_ + " is not exist.");
            
            // Parsing happens before SectionList_ is replaced, so if get_section throws, the
            // previous list stays in place.
            List<Section> allSection = get_section(infoStr);

            SectionList_ = new ObservableCollection<Section>();

            SectionKeyDefinitionCheck checker = new SectionKeyDefinitionCheck();
            foreach (Section section in allSection)
            {
                SectionList_.Add(section);
                checker.check_section(section);
            }
        }
        #endregion


        #region Section

        /// <summary>
        /// Splits the text at each "[" into a header name and a body that runs to the next "[" or
        /// to the end. For "[A]x=1;[B]y=2;", the first pass finds "[" at 0, "]" at 2 and the next
        /// "[" at 7, which gives name "A" and body "x=1;". The second pass finds "[" at 7, "]" at 9
        /// and no further "[", which gives "B" and "y=2;". Text before the first "[" is ignored.
        /// </summary>
        protected List<Section> get_section(string tag_infoStr)
        {
            string openBracket = "[";
            string closeBracket = "]";

            int nextOpenBracket = tag_infoStr.IndexOf(openBracket);
            List<Section> sectionList = new List<Section>();

            int curPos = 0;
            int closePos = 0;
            int maxSection = 20;
            int loopCondition = 0;
            while (nextOpenBracket != -1)
            {
                curPos = tag_infoStr.IndexOf(openBracket, curPos);
                // If no "]" follows the "[", closePos is -1, and the Substring below throws
                // ArgumentOutOfRangeException because its length is negative.
                closePos = tag_infoStr.IndexOf(closeBracket, curPos);
                int secondOpenBracket = tag_infoStr.IndexOf(openBracket, curPos + 1);

                Section section = new Section();
                string sectionName = tag_infoStr.Substring(curPos + 1, closePos - curPos - 1);
                string sectionData;

                if (secondOpenBracket != -1)
                    sectionData = tag_infoStr.Substring(closePos + 1, secondOpenBracket - closePos - 1);
                else
                    sectionData = tag_infoStr.Substring(closePos + 1, tag_infoStr.Length - (closePos + 1));

                section.SectionName_ = sectionName;
                section.read_input(sectionData);
                sectionList.Add(casting_section(section));
                nextOpenBracket = secondOpenBracket;
                // Moving one past the current "[" makes the next IndexOf find the following
                // header, which is the same position as secondOpenBracket.
                curPos = curPos + 1;
                loopCondition = loopCondition + 1;

                // The count is checked after the section is added, so at most 21 sections come
                // back and any later headers are dropped without a warning.
                if (loopCondition > maxSection)
                    return sectionList;   //Loop condition check
            }
            
            return sectionList;
        }

        protected abstract Section casting_section(Section section);
        #endregion
    }

    public class CalculationInfoTag : Tag
    {
        public CalculationInfoTag()
        {
            TagName_ = "CALCULATIONINFO";
            SectionList_ = new ObservableCollection<Section>();
        }

        /// <summary>
        /// Follows the same steps as the base read_input, but gives no warning for empty text.
        /// </summary>
        public override void read_input(string infoStr)
        {
            List<Section> allSection = get_section(infoStr);

            SectionList_ = new ObservableCollection<Section>();

            SectionKeyDefinitionCheck checker = new SectionKeyDefinitionCheck();
            foreach (Section section in allSection)
            {
                SectionList_.Add(section);
                checker.check_section(section);
            }
        }

        /// <summary>
        /// Matching is done on the upper-cased type, so case does not matter: "spot_rate" becomes
        /// "SPOT_RATE" and yields a SpotRate. Each branch makes a fresh object and copies the
        /// parsed section into it. No type is turned away, because anything not listed becomes
        /// UnKnownSection.
        /// </summary>
        protected override Section casting_section(Section section)
        {
            string type = section.type().ToUpper();

            if (type == "SPOT" || type == "SPOTRATE" || type == "SPOT_RATE")
            {
                SpotRate output = new SpotRate();
                output.copy(section);

                return output;
            }
            
            else if (type == "FORWARD" || type == "FORWARDRATE" || type == "FORWARD_RATE")
            {
                ForwardRate output = new ForwardRate();
                output.copy(section);

                return output;
            }

            else if (type == "DISCOUNT" || type == "DISCOUNTFACTOR" || type == "DISCOUNT_FACTOR")
            {
                DiscountFactor output = new DiscountFactor();
                output.copy(section);

                return output;
            }

            else if (type == "FIXEDBOND" || type == "FIXED_BOND")
            {
                FixedBond output = new FixedBond();
                output.copy(section);

                return output;
            }

            else if (type == "VANILLAEQINDEXOPTION")
            {
                VanillaEqIndexOption output = new VanillaEqIndexOption();
                output.copy(section);

                return output;
            }

            else if (type == "FIXR" || type == "ZERO_BOND")
            {
                // This branch is reached for "FIXR" as well as "ZERO_BOND". ZeroBond writes its
                // CALC_TYPE as ZERO_BOND, which this branch reads back.
                ZeroBond output = new ZeroBond();
                output.copy(section);

                return output;
            }

            else if (type == "FLOATINGBOND")
            {
                FloatingBond output = new FloatingBond();
                output.copy(section);

                return output;
            }

            else if (type == "VANILLASWAP")
            {
                VanillaSwap output = new VanillaSwap();
                output.copy(section);

                return output;
            }

            else if (type == "EQFORWARD")
            {
                EqForward output = new EqForward();
                output.copy(section);

                return output;
            }

            else if (type == "VANILLAEQOPTION")
            {
                VanillaEqOption output = new VanillaEqOption();
                output.copy(section);

                return output;
            }

            else
            {
                UnKnownSection output = new UnKnownSection();
                output.copy(section);

                return output;
            }
        }
    }
}
