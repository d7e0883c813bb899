/*
 * Declares an internal interface with one method that returns a string.
 */
namespace XenReportBuilder
{
    interface ICodeBuild
    {
        string code_generate();
    }
}
