/*
 * Holds process-wide video options in static properties and persists only the GPU acceleration
 * flag as an XML attribute, which Deserialize reads back under the same name.
 */
using System;
using System.Drawing;
using System.Xml;


namespace GALVETIX.Video
{
    public static class Settings
    {
        public static int CameraResolution { get; set; } = 0;
        public static Size CameraAspect { get; set; } = Size.Empty;
        public static bool UseGPUAcceletation { get; set; } = false;

        public static GALVETIX.Logger.ILogger Logger { get { return GALVETIX.Logger.Settings.Logger; } }

        public static void Serialize(XmlElement element)
        {
            XmlAttribute useGPUAcceletationAttr = element.OwnerDocument.CreateAttribute("UseGPUAcceletation");
            // bool.ToString writes "True" or "False", and bool.TryParse accepts both when the
            // value is read back.
            useGPUAcceletationAttr.Value = UseGPUAcceletation.ToString();
            element.Attributes.Append(useGPUAcceletationAttr);
        }

        public static void Deserialize(XmlElement element)
        {
            var value = GetAttributeValue(element, "UseGPUAcceletation", string.Empty);
            bool bvalue;
            // A missing, blank or unparseable attribute leaves the current value unchanged.
            if (!string.IsNullOrWhiteSpace(value) && bool.TryParse(value, out bvalue))
                UseGPUAcceletation = bvalue;
        }

        /// <summary>
        /// Returns the value of the first attribute whose name matches exactly (case-sensitive),
        /// else defaultValue.
        /// </summary>
        private static String GetAttributeValue(XmlElement xmlNode, String attributeName, String defaultValue)
        {
            String sDefVal = defaultValue;
            for (int i = 0; i < xmlNode.Attributes.Count; i++)
            {
                if (xmlNode.Attributes[i].Name == attributeName)
                {
                    sDefVal = xmlNode.Attributes[i].Value;
                    break;
                }
            }
            return sDefVal;
        }
    }
}
