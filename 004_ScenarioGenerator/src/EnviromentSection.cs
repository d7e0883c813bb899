using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
    /// <summary>
    /// Top-level "Enviroment" section of a scenario (index 0). Its children are the General and
    /// Output sections of the GENERATIONENVIROMENT tag; it writes them between
    /// #GENERATIONENVIROMENT and #GENERATIONENVIROMENT_END.
    /// </summary>
    public class EnviromentSection : Section
    {
        public EnviromentSection()
        {
            SectionName_ = "Enviroment";
            Name_ = "Enviroment";
            Image_ = Application.Current.TryFindResource("enviroment_section_icon") as BitmapImage;
        }

        public override string ScenID()
        {
            return ((ScenarioInfo)Parent_).ID_;
        }

        public override string ScenName()
        {
            return ((ScenarioInfo)Parent_).Name_;
        }

        /// <summary>
        /// The first General child; the scenario's run settings live there.
        /// </summary>
        public GenerationEnviromentTag.General general()
        {
            return SectionList_.OfType<GenerationEnviromentTag.General>().First();
        }

        public string getResultID()
        {
            return general().ResultID_;
        }

        public void setResultID(string resultID)
        {
            general().ResultID_ = resultID;
        }

        public DateTime getReferenceDate()
        {
            return general().ReferenceDate_;
        }

        public string getScenarioNum()
        {
            return general().ScenarioNum_;
        }

        /// <summary>
        /// Puts the process names into General, which writes them as PROCESSMODELNAME_LIST.
        /// </summary>
        public void setProcessModelNameList(ProcessesSection processesSection)
        {
            general().ProcessModelNameList_ = processesSection.get_processModel().Select(pm => pm.Name_).ToList();
        }

        public Control summary_view()
        {
            return general().summary_view();
        }

        public override Control view()
        {
            View_ = general().view();
            IsViewLoaded_ = true;
            return View_;
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                builder.AppendLine("#GENERATIONENVIROMENT");
                foreach (Section section in SectionList_)
                {
                    builder.Append(section.build_contents(buildError));
                }
                builder.AppendLine("#GENERATIONENVIROMENT_END");
            }
            catch (Exception e)
            {
                throw new BuildContentsException(e) { BuildContents_ = builder.ToString() };
            }
            return builder.ToString();
        }

        /// <summary>
        /// The General fields, flat: the report builder reads SetName, ScenName, ReferenceDate ...
        /// directly under "enviroment".
        /// </summary>
        public override JObject build_json()
        {
            return general().build_json();
        }
    }
}
