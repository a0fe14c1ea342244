/*
 * Interface that exposes a read-only name, marked to serialize as an XML attribute.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public interface NamedEntity
{
    [XmlAttribute]
    string name { get; }
}
