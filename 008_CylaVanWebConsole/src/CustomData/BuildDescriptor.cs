/*
 * Lists the build labels a message header carries in its BuildString attribute; XmlSerializer
 * writes each member under its own name.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public enum BuildDescriptor
    {
        PR,

        RC,

        Branch,

        Release,

        Other,

        Unknown,
    }
}
