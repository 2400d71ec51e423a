/*
 * Carries one error or status entry made up of an object id, an error text, a noun type, an
 * optional event time and free text. No member sets element names or order, so XmlSerializer uses
 * the property names as element names. The free text goes into the element's own text content
 * rather than into a child element.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class errorObject : System.Object
    {
        private string objectIDField;

        private string errorStringField;

        private string nounTypeField;

        /// <summary>
        /// eventTime is a value type, so its absence is shown only through eventTimeSpecified.
        /// </summary>
        private System.DateTime eventTimeField;

        private bool eventTimeFieldSpecified;

        private string valueField;

        public string objectID
        {
            get
            {
                return this.objectIDField;
            }
            set
            {
                this.objectIDField = value;
            }
        }

        public string errorString
        {
            get
            {
                return this.errorStringField;
            }
            set
            {
                this.errorStringField = value;
            }
        }

        public string nounType
        {
            get
            {
                return this.nounTypeField;
            }
            set
            {
                this.nounTypeField = value;
            }
        }

        public System.DateTime eventTime
        {
            get
            {
                return this.eventTimeField;
            }
            set
            {
                this.eventTimeField = value;
            }
        }

        /// <summary>
        /// When this flag is false, XmlSerializer writes no eventTime element, even if eventTime
        /// holds a date.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eventTimeSpecified
        {
            get
            {
                return this.eventTimeFieldSpecified;
            }
            set
            {
                this.eventTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// XmlText puts this string directly into the errorObject element as text, alongside the
        /// child elements. A null value writes no text.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
