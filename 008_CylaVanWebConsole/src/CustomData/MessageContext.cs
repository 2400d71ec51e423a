/*
 * Lists the contexts a message header can declare. Production is value 0, and is sent only when
 * the header's ContextSpecified is true.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public enum MessageContext
    {
        Production,

        Testing,

        Development,

        Study,

        Training,

        Other,
    }
}
