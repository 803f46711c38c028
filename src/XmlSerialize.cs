/*
 * Declares the XmlSerialize class, which has no members.
 */
using System.Xml.Serialization;

namespace VELVEMEX
{
    public class XmlSerialize
    {
    }
}
