/*
 * Empty class with no members.
 */
namespace InsuranceHedge
{
    public class XmlMasterBook
    {
    }
}
