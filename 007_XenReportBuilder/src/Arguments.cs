/*
 * Holds a set, scenario and result name and joins them under ProgramPath.ScenResultPath_ into a
 * backslash-separated result directory path.
 */
using XenInstallerDLL;

namespace XenReportBuilder
{
    public class Arguments
    {
        public string SetName_;
        public string ScenName_;
        public string ResultName_;
        
        public Arguments(
            string set_name, 
            string scen_name, 
            string result_name)
        {
            SetName_ = set_name;
            ScenName_ = scen_name;
            ResultName_ = result_name;
        }

        public string result_path()
        {
            // Example: names "S", "A" and "R" give ScenResultPath_ followed by \S\A\R.
            return ProgramPath.ScenResultPath_ + @"\" + SetName_ + @"\" + ScenName_ + @"\" + ResultName_;
        }
    }
}
