/*
 * Lists the units allowed in the header's CSUnits attribute. Because feet is value 0 and the
 * declared default, a header in feet leaves the attribute out.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public enum MessageHeaderCSUnits
    {
        feet,

        meters,

        USSurveyFeet,

        other,
    }
}
