/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using XenCommon;

namespace XenReportBuilder
{
    public class ConvertTools
    {
        public ConvertTools()
        {
        }
    }
}
