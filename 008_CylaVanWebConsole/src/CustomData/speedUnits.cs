/*
 * Lists the speed units. XmlEnum gives the multi-word members their spaced wire text, and reading
 * any other text makes XmlSerializer throw.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public enum speedUnits
    {
        mph,

        /// <summary>
        /// The text "feet per second" on the wire maps to feetpersecond, and the reverse happens on
        /// write.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("feet per second")]
        feetpersecond,

        [System.Xml.Serialization.XmlEnumAttribute("km per hour")]
        kmperhour,

        [System.Xml.Serialization.XmlEnumAttribute("km per second")]
        kmpersecond,

        [System.Xml.Serialization.XmlEnumAttribute("m per second")]
        mpersecond,

        Other,

        Unknown,
    }
}
