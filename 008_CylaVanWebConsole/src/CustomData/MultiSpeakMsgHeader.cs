/*
 * Defines the SOAP header sent with each message, made up entirely of XML attributes: version
 * numbers, credentials, the sender application, coordinate-system details, session and paging
 * markers, and audit data. Reference-typed fields left null are not written. The enum fields are
 * written unless a Specified flag or a default value suppresses them. The constructor sets CSUnits
 * to feet to match its DefaultValue, so a fresh header leaves that attribute out.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [XmlType(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    [XmlRoot(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class MultiSpeakMsgHeader : System.Web.Services.Protocols.SoapHeader
    {
        /// <summary>
        /// The four version numbers are held as strings because XmlSerializer maps the unbounded
        /// xsd integer data type to string. A null string leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string MajorVersion;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string MinorVersion;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Build;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer", Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Branch;

        /// <summary>
        /// BuildString has no Specified flag and no default value, so it is always written. An
        /// untouched header sends PR, the enum's value 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public BuildDescriptor BuildString;

        /// <summary>
        /// UserID and Pwd are written as plain attribute text in the header, like every other
        /// string field here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string UserID;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Pwd;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AppName;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AppVersion;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Company;

        /// <summary>
        /// The currency is written only when DefaultCurrencyCodeSpecified is true. Otherwise the
        /// default USD value stays off the wire.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public DefaultCurrencyCode DefaultCurrencyCode;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultCurrencyCodeSpecified;

        /// <summary>
        /// DefaultValue makes XmlSerializer skip the attribute when it equals feet. When reading, a
        /// missing attribute leaves the value the constructor set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        [System.ComponentModel.DefaultValueAttribute(MessageHeaderCSUnits.feet)]
        public MessageHeaderCSUnits CSUnits;

        /// <summary>
        /// The four coordinate-system strings are free text with no checking here. Any left null
        /// are not written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string CoordinateSystemName;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string CoordinateSystemAuthority;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string CoordinateSystemAuthorityCode;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string Datum;

        /// <summary>
        /// The session, paging and registration markers are all plain strings, passed on exactly as
        /// set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string SessionID;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string PreviousSessionID;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string ObjectsRemaining;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string LastSent;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string RegistrationID;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string MessageID;

        /// <summary>
        /// TimeStamp is a value type, so it is written only when TimeStampSpecified is true.
        /// Reading the attribute sets that flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public System.DateTime TimeStamp;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeStampSpecified;

        /// <summary>
        /// Context follows the same rule: it is written only when ContextSpecified is true, so the
        /// default Production is not sent by accident.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public MessageContext Context;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AuditID;

        [System.Xml.Serialization.XmlAttributeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
        public string AuditPassword;

        /// <summary>
        /// CSUnits must start as feet so that it matches the DefaultValue above. Any other starting
        /// value would be sent on every header.
        /// </summary>
        public MultiSpeakMsgHeader()
        {
            this.CSUnits = MessageHeaderCSUnits.feet;
        }
    }
}
