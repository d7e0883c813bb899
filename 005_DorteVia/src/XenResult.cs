/*
 * Declares XenResult, an empty class with only a parameterless constructor.
 */
namespace DorteVia
{
    public class XenResult
    {
        public XenResult()
        {

        }
    }
}
