/*
 * Contract for types that take their input from a given XmlNode.
 */
using System.Xml;
using DatabaseLayer;

namespace InsuranceHedge
{
    interface IXmlData
    {
        void read_xml(XmlNode xmlNode);
    }
}
