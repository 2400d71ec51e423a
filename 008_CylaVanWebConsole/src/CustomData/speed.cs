/*
 * Holds a speed reading as a number with an optional unit. The number becomes the element's text
 * and the unit becomes an attribute. For example, Value 42.5 with units set to mph and
 * unitsSpecified true is written as <speed units="mph">42.5</speed>.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public class speed
    {
        private speedUnits unitsField;

        private bool unitsFieldSpecified;

        private float valueField;

        /// <summary>
        /// The unit is written through the wire names defined on speedUnits, such as "km per hour".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public speedUnits units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }

        /// <summary>
        /// With this flag false, the example above becomes &lt;speed&gt;42.5&lt;/speed&gt; and
        /// carries no unit at all.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitsSpecified
        {
            get
            {
                return this.unitsFieldSpecified;
            }
            set
            {
                this.unitsFieldSpecified = value;
            }
        }

        /// <summary>
        /// The float is written as the element's text content, so the speed element cannot also
        /// hold child elements.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public float Value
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
